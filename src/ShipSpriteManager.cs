using UnityEngine;
using static Master;

public class ShipSpriteManager : MonoBehaviour
{
  public Sprite shipHull;
  public GameObject shipFlare;

  // Start is called before the first frame update
  void Start()
  {

  }


  // Update is called once per frame
  void Update()
  {
    SimpleFlareScan();
  }

  private void SimpleFlareScan()
  {
    // Shows the thruster flare only while a movement key is held.
    if (Input.GetKey(KeyCode.W) | Input.GetKey(KeyCode.S) | Input.GetKey(KeyCode.A) | Input.GetKey(KeyCode.D))
    {
      shipFlare.SetActive(true);
    }
    else shipFlare.SetActive(false);
  }
}
