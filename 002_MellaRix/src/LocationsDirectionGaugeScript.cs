using UnityEngine;

/// <summary>
/// Start and Update are empty; the script adds no behaviour.
/// </summary>
public class LocationsDirectionGaugeScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
