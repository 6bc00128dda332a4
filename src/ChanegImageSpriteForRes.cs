using UnityEngine;

/// <summary>
/// Both Unity callbacks are empty, so attaching this component changes nothing.
/// </summary>
public class ChanegImageSpriteForRes : MonoBehaviour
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
