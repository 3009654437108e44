/*
 * Each frame, pins this object to a screen corner or edge midpoint chosen by the flags, turning
 * that screen pixel into a world point at depth varZ through the main camera. The bottom and top
 * rows are handled first, and left or right centred positions apply only when neither isTop nor
 * isBottom is set. If both isBottom and isTop are set, the top block runs later and overwrites the
 * result within the same frame.
 */
using UnityEngine;

public class ArrangeInterface : MonoBehaviour {

    /// <summary>
    /// Distance from the camera in world units, passed as the z of ScreenToWorldPoint.
    /// </summary>
    public float varZ;
    /// <summary>
    /// Selects the middle of a row or column; with isLeft or isRight also set, the corner wins
    /// because those branches are tested first.
    /// </summary>
    public bool isCentered;
    public bool isTop;
    public bool isBottom;
    public bool isLeft;
    public bool isRight;

    private Vector3 newPos;

	// Update is called once per frame
	void Update () {
        
        //Sets items bottom
        if (isBottom)
        {
            if (isLeft)
            {
                // Screen coordinates start at the bottom-left, so y 0 is the bottom edge.
                newPos = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, varZ));
                Debug.Log("topLeft");
                transform.position = newPos;
                
            }
            else if (isRight)
            {
                newPos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, varZ));
                transform.position = newPos;
            }
            else if (isCentered)
            {
                // Screen.width/2 is integer division, e.g. a width of 1025 gives x 512.
                newPos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width/2, 0, varZ));
                transform.position = newPos;
            }
        }

        //Sets items top
        if (isTop)
        {
            if (isLeft)
            {
                newPos = Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height, varZ));
                transform.position = newPos;
            }
            else if(isRight)
            {
                newPos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, varZ));
                transform.position = newPos;
            }
            else if (isCentered)
            {
                newPos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width/2, Screen.height, varZ));
                transform.position = newPos;
            }
        }

        //Sets items left
        if (isLeft && !isTop && !isBottom)
        {
            if (isCentered)
            {
                newPos = Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height/2, varZ));
                transform.position = newPos;
            }

        }

        //Sets items right
        if (isRight && !isTop && !isBottom)
        {
            if (isCentered)
            {
                newPos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height / 2, varZ));
                transform.position = newPos;
            }
        }
        
	}
}
