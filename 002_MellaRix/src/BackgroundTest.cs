/*
 * On Start, builds four downward-facing backgrounds through BackgroundFactory. All share a third
 * argument of 0.05, and their second arguments rise through 1, 2, 2.5 and 3. All sit at x -1, with
 * y stepping down by 0.05 from 1.5 to 1.35.
 */
using MellaRix.UI;
using MellaRix.Utilities;
using UnityEngine;

public class BackgroundTest : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        var background1 = BackgroundFactory.CreateBackground(Direction.DOWN, 1, 0.05f);
        background1.transform.position = new Vector3(-1, 1.5f, 0);

        var background2 = BackgroundFactory.CreateBackground(Direction.DOWN, 2, 0.05f);
        background2.transform.position = new Vector3(-1, 1.45f, 0);

        var background3 = BackgroundFactory.CreateBackground(Direction.DOWN, 2.5f, 0.05f);
        background3.transform.position = new Vector3(-1, 1.4f, 0);

        var background4 = BackgroundFactory.CreateBackground(Direction.DOWN, 3, 0.05f);
        background4.transform.position = new Vector3(-1, 1.35f, 0);
    }
}
