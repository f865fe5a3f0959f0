using UnityEngine;
using UnityEngine.UI;

public class TouchableObject : MonoBehaviour
{
    public Sprite greenCircle, redCircle;
    /// <summary>
    /// Public so other scripts can read whether a touch is in progress.
    /// </summary>
    public bool isTouching;
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void touchDetected()
    {
        isTouching = true;
        // Looks up the SpriteRenderer on every call; throws if this object has none, and a null
        // greenCircle leaves no sprite shown.
        gameObject.GetComponent<SpriteRenderer>().sprite = greenCircle;
    }
    public void touchEnded()
    {
        isTouching = false;
        gameObject.GetComponent<SpriteRenderer>().sprite = redCircle;
    }
}
