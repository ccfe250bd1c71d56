/*
 * Each frame this tile object moves onto the grid cell nearest the hero. It then derives the
 * cell's four edge kinds from Perlin noise and maps them through lookup tables to a sprite, a
 * rotation and a mirror flip. Update calls GetTile, NormalizeTile and RenderTile in that order.
 * They pass results through the shared fields edges, tileNumber, tileType, rotation and scale.
 * Start must have found the hero before Update runs.
 */
using UnityEngine;

public class WorldGeneration : MonoBehaviour {
    public float xSize = 20.48f;
    public float ySize = 20.48f;
    public float xOffset = 0.0f;
    public float yOffset = 0.0f;

    private GameObject target;
    private int tileNumber;
    private int tileType;
    private int rotation;
    private float scale;
    int[] edges = new int[4];

	public Sprite[] tiles;
	public Collider2D[] colliders;
    public bool collides = false;
	public Camera gameCamera;
    /// <summary>
    /// Each of the three tables is indexed by tileNumber, from 0 to 80, which covers every base-3
    /// combination of four edges.
    /// </summary>
    int[] normalTiles = new int[81] { 0, 1, 8, 1, 6, 7, 2, 7, 9, 1, 0, 8, 3, 1, 4, 4, 8, 12, 2, 2, 10, 4, 7, 11,
        5, 9, 13, 1, 3, 4, 0, 1, 2, 2, 4, 5, 6, 1, 7, 1, 0, 2, 7, 8, 9, 7, 4, 11, 8, 8, 10, 9, 12, 13, 8, 4,
        12, 8, 7, 9, 10, 11, 13, 7, 2, 9, 4, 2, 5, 11, 10, 13, 9, 5, 13, 12, 9, 13, 13, 13, 14 };
    int[] normalRotation = new int[81] { 0, 270, 0, 0, 0, 90, 0, 0, 0, 270, 270, 180,
        0, 180, 90, 0, 270, 180, 270, 270, 270, 270, 270, 270, 0, 270, 270, 0, 90, 90, 90, 90, 90, 0,
        0, 90, 0, 180, 90, 90, 180, 90, 0, 90, 90, 270, 270, 270, 0, 180, 90, 0, 90, 90, 270, 180, 270,
        90, 180, 90, 0, 0, 0, 180, 180, 180, 180, 180, 180, 0, 180, 180, 270, 270, 270, 0, 180, 90, 0, 180, 0 };
    float[] normalScale = new float[81] { 2, 2, -2, 2, -2, -2, 2, -2, -2, -2, 2, 2,
        2, 2, -2, 2, -2, 2, -2, 2, 2, -2, -2, -2, 2, -2, -2, -2, 2, 2, 2, 2, 2, -2, -2, 2, 2, -2, 2, -2,
        2, -2, 2, 2, 2, 2, 2, 2, 2, -2, 2, 2, 2, 2, 2, -2, 2, -2, -2, -2, 2, -2, -2, 2, -2, 2, 2, 2, 2,
        2, 2, 2, 2, 2, 2, 2, -2, -2, 2, -2, 2};

void Start () {
	    target = GameObject.Find ("Hero");
	}
	
	void Update () {
        // Snaps generation to nearest tile location
        float x = (Mathf.Round(target.transform.position.x / xSize) + xOffset) * xSize;
        float y = (Mathf.Round(target.transform.position.y / ySize) + yOffset) * ySize;
        transform.position = new Vector3(x, y, transform.position.z);
        // The cell is passed in tile units, so xOffset and yOffset shift the noise input as well.
        GetTile(x / xSize, y / ySize);
        NormalizeTile();
        RenderTile();
	}

    void GetTile(float x, float y)
    {
        // Doubling puts each cell on even noise coordinates. Edges sample about one unit to each
        // side, so neighbours share a sample: cell x's edge 1 reads 2x+1.1, and cell x+1's edge 3
        // reads 2(x+1)-0.9, the same point.
        x = Mathf.Round(x * 2.0f);
        y = Mathf.Round(y * 2.0f);
        edges[0] = EdgeType(Mathf.PerlinNoise(x + 0.1f, y + 1.1f));
        edges[1] = EdgeType(Mathf.PerlinNoise(x + 1.1f, y + 0.1f));
        edges[2] = EdgeType(Mathf.PerlinNoise(x + 0.1f, y - 0.9f));
        edges[3] = EdgeType(Mathf.PerlinNoise(x - 0.9f, y + 0.1f));
        // Edge 0 is the most significant base-3 digit, so edges 2,1,0,2 give 54+9+0+2 = 65.
        tileNumber = edges[3] + 3 * edges[2] + 9 * edges[1] + 27 * edges[0];
    }

    private void NormalizeTile()
    {
        tileType = normalTiles[tileNumber];
        // The table angle is negated before use as the z Euler angle, so positive table values
        // turn the tile clockwise.
        rotation = -normalRotation[tileNumber];
        scale = normalScale[tileNumber];
    }

    private void RenderTile()
    {
        GetComponent<SpriteRenderer>().sprite = tiles[tileType];
        transform.rotation = Quaternion.Euler(0, 0, rotation);
        // Only x takes the table's sign, so a -2 entry mirrors the tile horizontally while keeping
        // double size.
        transform.localScale = new Vector3(scale, 2, 2);
        // Colliders are swapped only when the needed one is off, leaving just that one enabled.
        if (collides && (!colliders[tileType].enabled))
        {
            foreach (Collider2D collider in colliders)
            {
                collider.enabled = false;
            }
            colliders[tileType].enabled = true;
        }
    }

    int EdgeType (float noise)
    {
        // For example, noise 0.45 gives kind 1 and 0.6 gives kind 2.
        if (noise < 0.42f)
        {
            return 0;
        } else if (noise < 0.52f)
        {
            return 1;
        }
        return 2;
    }
}
