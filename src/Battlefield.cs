/*
 * Builds the battle map at Start. It lays a grid of tiles every 0.32 units over the square of side
 * mapSize, tints each tile by Perlin-noise elevation, and places cover prefabs at random, more
 * often on higher bands. Tiles and cover go under two new parent objects. GetCampaignTerrain is
 * called first and has an empty body.
 */
using UnityEngine;

public class Battlefield : MonoBehaviour
{
    public GameObject[] battlefieldTiles;
    public GameObject[] battlefieldCover;
    public readonly float debugCoverPower = 7f;
    public readonly float debugElevationPower = 7f;
    /// <summary>
    /// Also read by BattleMaster for spawn points and the flight limit; at 25 each axis takes about
    /// 79 steps of 0.32, about 6,200 tiles.
    /// </summary>
    public readonly ushort mapSize = 25;
    public readonly float tuningCoverFloor = 0.5f;
    public readonly float tuningCoverCeiling = 0.6f;
    void Start()
    {
        GetCampaignTerrain();
        BuildBattlefield(debugElevationPower,debugCoverPower, mapSize);
    }

    public static void GetCampaignTerrain()
    {
    }
    public void BuildBattlefield(float terrainJaggedness, float coverJaggedness, ushort mapSize){
        
        // Random offsets into the noise field so each build gives a different map.
        float seedX = UnityEngine.Random.Range(0f,1000f);
        float seedY = UnityEngine.Random.Range(0f,1000f);
        GameObject battleTerrain = new GameObject("Terrain Tiles");
        GameObject battleCover = new GameObject("Cover Objects");

        for (float i=0f; i < mapSize; i+= 0.32f)
        {
            for (float j=0f; j  < mapSize; j += 0.32f)
            {
                float chamberX = (i + seedX) / terrainJaggedness;
                // Both elevation axes use seedX; divided by 7, tiles 0.32 apart differ by about
                // 0.046 in noise input, so elevation changes gradually.
                float chamberY = (j + seedX) / terrainJaggedness;

                float chamberCoverX = (i + seedY) / coverJaggedness;
                float chamberCoverY = (j + seedY) / coverJaggedness;

                float elevation = Mathf.PerlinNoise(chamberX, chamberY);
                float elevationCover = Mathf.PerlinNoise(chamberCoverX, chamberCoverY);

                GameObject tile = Instantiate(this.battlefieldTiles[0]);
                tile.transform.SetParent(battleTerrain.transform);
                tile.transform.position = new Vector3(i,j,+3);//the weird 3 prevents clipping errors
                // Bands: at or above 0.66 is white, from 0.33 up to 0.66 gray, below that black.
                if
                (elevation >= 0.66f)
                {
                    tile.GetComponent<Renderer>().material.color = Color.white;
                    // Cover needs a Common.Roll(0,100) of 35 or less here, against 4 or less in
                    // the gray band and 1 or less in the black one.
                    if(Common.Roll(0,100) <= 35)
                    {
                        GameObject cover = Instantiate(battlefieldCover[0]);
                        cover.transform.position = new Vector3(i,j,+2);//the weird 2 prevents clipping errors
                        cover.transform.SetParent(battleCover.transform);
                        cover.Activate();
                    }
                }
                else if
                (elevation < 0.66f && elevation >= 0.33f)
                {
                    {
                    tile.GetComponent<Renderer>().material.color = Color.gray;
                    if(Common.Roll(0,100) <= 4)
                    {
                        GameObject cover = Instantiate(battlefieldCover[0]);
                        cover.transform.position = new Vector3(i,j,+2);//the weird 2 prevents clipping errors
                        cover.transform.SetParent(battleCover.transform);
                        cover.Activate();
                    }
                }
                }
                else
                {
                    tile.GetComponent<Renderer>().material.color = Color.black;
                    if(Common.Roll(0,100) <= 1)
                    {
                        GameObject cover = Instantiate(battlefieldCover[0]);
                        cover.transform.position = new Vector3(i,j,+2);//the weird 2 prevents clipping errors
                        cover.transform.SetParent(battleCover.transform);
                        cover.Activate();
                    }
                }

                // Activated after colour and cover are set.
                tile.Activate();//turn on the tile object
            }
        }
    }
}
