/*
 * Builds and scrolls a ten-row column from three tile prefabs and tells tiles apart only by their
 * tags. MapGenerator must run first, because it fills every slot from the bottom up with rows 1.24
 * apart starting at y -3.35. Each BurnTree call then moves all tiles down one row, removes the old
 * bottom tile and picks a new top tile from the tiles beneath it and from checkMapPattern.
 * mustToAdd carries a forced pick from one BurnTree call to the next.
 */
using UnityEngine;

public class TreeManager : MonoBehaviour {

    public GameObject[] Tiles;
    /// <summary>
    /// Index 0 is the bottom row and index 9 is the top row.
    /// </summary>
    private GameObject[] Map= new GameObject[10];//initialize the map of tiles
    /// <summary>
    /// A value of -1 means no pick is pending, and 1 or 2 names the Tiles index that the next
    /// BurnTree call places on top without checks.
    /// </summary>
    private int mustToAdd = -1;                  //variable  to  decide if a object must be forcely added for 
                                                 //graphical ase

	void Start () {
	}
	
	void Update () {
	}

    // function to generate the first part of the map with neutral tiles and initializes 
    //the rest of the graphical map
    public void MapGenerator(float x) {
        // Rows 0, 1 and 3 are always Tiles[0], and row 2 is Tiles[1] or Tiles[2].
        Map[0]= Instantiate(Tiles[0]);
        Map[0].transform.position = new Vector3(x,-3.35f,0);
        Map[1]= Instantiate(Tiles[0]);
        Map[1].transform.position = new Vector3(x,-2.11f,0);
        Map[2]= Instantiate(Tiles[Random.Range(1, 3)]);
        Map[2].transform.position = new Vector3(x,-3.35f + (2 * 1.24f),0);
        Map[3]= Instantiate(Tiles[0]);
        Map[3].transform.position = new Vector3(x,-3.35f + (3 * 1.24f),0);
        for (int i=4;i<10;i++) {
            // Each row depends on the one below it: any tile can follow Tiles[0], Tiles[0] or
            // Tiles[1] can follow Tiles[1], and Tiles[0] or Tiles[2] can follow Tiles[2], so
            // Tiles[1] and Tiles[2] never touch.
            if (Map[i-1].gameObject.tag.Equals(Tiles[0].gameObject.tag)) {
                Map[i]=Instantiate(Tiles[Random.Range(0, 3)]);
            }
            else if(Map[i-1].gameObject.tag.Equals(Tiles[1].gameObject.tag)){
                Map[i]=Instantiate(Tiles[Random.Range(0, 2)]);
            }
            else if (Map[i - 1].gameObject.tag.Equals(Tiles[2].gameObject.tag)) {
                int v = Random.Range(0, 3);
                // The pick is rerolled until it is not 1, which leaves 0 or 2 with equal chance.
                while (v==1) {
                    v = Random.Range(0, 3);
                }
                Map[i]=Instantiate(Tiles[v]);
            }
            // For row 4 this gives y = -3.35 + 4 * 1.24 = 1.61.
            Map[i].transform.position= new Vector3(x, (-3.35f + (i * 1.24f)), 0);
        }
        
    }

    // function to generate the rest of the map when the player increases it score
    // essentially, the bottom tile is destoyed and all the other tiles 
    //are moved one square below and a new tile is created on the top
	public void BurnTree () {
        // Each pass swaps both the entries and the positions of rows i and i+1, so the old bottom
        // tile bubbles up into Map[9] at the top position while every other tile ends one row
        // lower.
        for (int i=0;i<Map.Length-1;i++) {
            Vector3 temppos = Map[i].transform.position;
            Map[i].transform.position = Map[i+1].transform.position;
            Map[i + 1].transform.position = temppos;
            GameObject temp = Map[i];
            Map[i] = Map[i+1];
            Map[i+1] = temp;
            
        }
        int limit = Map.Length-1;
        int check = 0;
        Destroy(Map[limit]);
        if(mustToAdd==-1) {
            // check is 1 when the two tiles just under the new top share a tag.
            if (Map[limit - 1].gameObject.tag.Equals(Map[limit-2].gameObject.tag)) {
                check=1;
            }
            int pattern = checkMapPattern(Map);
            // checking if there are patterns in the map or if all the 
            //tiles below the new one are of the same kind
            if (pattern==-1) {
                // With no pattern the MapGenerator adjacency holds, but a third equal tile in a
                // row is avoided: two Tiles[0] lead to Tiles[1] or Tiles[2], and two of either
                // other kind lead to Tiles[0].
                if (Map[limit - 1].gameObject.tag.Equals(Tiles[0].gameObject.tag)) {
                    if (check == 1) {
                        Map[limit] = Instantiate(Tiles[Random.Range(1, 3)]);
                    }
                    else {
                        Map[limit] = Instantiate(Tiles[Random.Range(0, 3)]);
                    }
                }
                else if (Map[limit - 1].gameObject.tag.Equals(Tiles[1].gameObject.tag)) {
                    if (check == 1) {
                        Map[limit] = Instantiate(Tiles[0]);
                    }
                    else {
                        Map[limit] = Instantiate(Tiles[Random.Range(0, 2)]);
                    }
                }
                else if (Map[limit - 1].gameObject.tag.Equals(Tiles[2].gameObject.tag)) {
                    if (check == 1) {
                        Map[limit] = Instantiate(Tiles[0]);
                    }
                    else {
                        int v = Random.Range(0, 3);
                        while (v == 1) {
                            v = Random.Range(0, 3);
                        }
                        Map[limit] = Instantiate(Tiles[v]);
                    }
                }
            }
            else {
                // The kind missing from rows 6 to 8 goes on top, except that Tiles[1] or Tiles[2]
                // never lands directly on a tile that is not Tiles[0]; in that case Tiles[0] is
                // placed now and the missing kind is queued in mustToAdd.
                if (check == 1) {
                    if (pattern == 0) {
                        Map[limit] = Instantiate(Tiles[0]);
                    }
                    else if(pattern==1) {
                        if (Map[limit - 1].gameObject.tag.Equals(Tiles[0].gameObject.tag)) {
                            Map[limit] = Instantiate(Tiles[pattern]);
                        }
                        else if (!Map[limit - 1].gameObject.tag.Equals(Tiles[0].gameObject.tag)) {
                            Map[limit] = Instantiate(Tiles[0]);
                            mustToAdd = pattern;
                        }
                    }
                    else if (pattern == 2) {
                        if (Map[limit - 1].gameObject.tag.Equals(Tiles[0].gameObject.tag)) {
                            Map[limit] = Instantiate(Tiles[pattern]);
                        }
                        else if (!Map[limit - 1].gameObject.tag.Equals(Tiles[0].gameObject.tag)) {
                            Map[limit] = Instantiate(Tiles[0]);
                            mustToAdd = pattern;
                        }
                    }
                }
                else {
                    if (pattern == 0) {
                        Map[limit] = Instantiate(Tiles[0]);
                    }
                    else if (pattern == 1 && Map[limit - 1].gameObject.tag.Equals(Tiles[2].gameObject.tag)) {
                        Map[limit] = Instantiate(Tiles[0]);
                        mustToAdd = pattern;
                    }
                    else if (pattern == 2 && Map[limit - 1].gameObject.tag.Equals(Tiles[1].gameObject.tag)) {
                        Map[limit] = Instantiate(Tiles[0]);
                        mustToAdd = pattern;
                    }
                    else {
                        // For example, rows 6 to 8 holding Tiles[0], Tiles[2], Tiles[0] give
                        // pattern 1 with check 0, so Tiles[1] goes on top.
                        Map[limit] = Instantiate(Tiles[pattern]);
                    }
                }

            }
            
        }
        else {
            // A queued pick is placed without checks and then cleared, so only one call in a row
            // is ever forced.
            Map[limit] = Instantiate(Tiles[mustToAdd]);
            mustToAdd = -1;
        }
        check = 0;
        // The new top tile sits at x 0 and y = -3.35 + 9 * 1.24 = 7.81.
        Map[limit].transform.position = new Vector3(0, -3.35f + (limit * 1.24f), 0);
    }

    //checks for the map to see if there are any tile paterns
    //the samentioned in the assignment
    public int checkMapPattern(GameObject[] map) {
        // Counts the tags in rows 6 to 8, the three tiles under the new top, and reads the Map
        // field rather than the map argument.
        int pattern = -1;
        int a = 0;
        int b = 0;
        int c = 0;

        for(int i=6;i<Map.Length-1;i++) {
            if(Map[i].gameObject.tag.Equals(Tiles[0].gameObject.tag)) {
                c += 1;
            }
            else if(Map[i].gameObject.tag.Equals(Tiles[1].gameObject.tag)) {
                a += 1;
            }
            else if (Map[i].gameObject.tag.Equals(Tiles[2].gameObject.tag)) {
                b += 1;
            }
        }
        // Returns the first missing kind in the order Tiles[0], Tiles[1], Tiles[2], and returns -1
        // only when all three are present; for example, three Tiles[0] give 1.
        if(c==0) {
            pattern = 0;
        }
        else if(a == 0) {
            pattern = 1;
        }
        else if(b == 0) {
            pattern = 2;
        }
        return pattern;
    }
}
