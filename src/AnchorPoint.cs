using UnityEngine;

public class AnchorPoint : MonoBehaviour
{
    public GameObject host;
    public float angle = 45;
    public float distance;

    // Update is called once per frame
    void Update()
    {
        
    }
}
