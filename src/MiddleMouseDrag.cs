/*
 * Moves ObjectToDrag in world X and Y while the middle mouse button is held, scaling each frame's
 * pointer movement by DragSensibility. If VisibilityCheckObject leaves the main camera's view
 * during a drag, the object tweens back to the world origin; the space key puts it there at once.
 */
using UnityEngine;

	public class MiddleMouseDrag : MonoBehaviour
	{

    public GameObject ObjectToDrag;
    public GameObject VisibilityCheckObject;
    private Transform origin;

    public float DragSensibility = 0.5f;


    private Vector3 oldPos;
    private float xOffset, zOffset, yOffset;
    private bool dragging;

	private GlobalVars globalVars;

		private GameObject Touchscript;



		// Use this for initialization
		void Start()
		{
		Touchscript = GameObject.Find("Touchscript");

        origin = ObjectToDrag.transform;
		globalVars = GameObject.Find ("Global Scripts").GetComponent<GlobalVars> ();

    }

    /// <summary>
    /// Makes the first frame of each drag record the pointer position, so movement is measured from
    /// where the button went down and not from where the last drag ended.
    /// </summary>
    private bool firstDragFrame = true;
    // Update is called once per frame
    void Update()
		{

		if (Input.GetMouseButtonDown(2)) dragging = true;
        if (Input.GetMouseButtonUp(2)) { dragging = false; firstDragFrame = true; }

        if (dragging)
        {
            if (firstDragFrame)
            {
                oldPos = Input.mousePosition;
                firstDragFrame = false;
            }
            xOffset = Input.mousePosition.x - oldPos.x;
            zOffset = 0;
            yOffset = Input.mousePosition.y - oldPos.y;

            oldPos = Input.mousePosition;
           
			// Subtracting yOffset times a negative factor adds it, so both axes follow the
			// pointer: a 10-pixel rise at sensitivity 0.5 lifts the object 5 units.
			ObjectToDrag.transform.position = new Vector3(ObjectToDrag.transform.position.x + (xOffset * DragSensibility),
            ObjectToDrag.transform.position.y - (yOffset * -DragSensibility),
            ObjectToDrag.transform.position.z + (zOffset * DragSensibility));

            if (VisibilityCheckObject)
            {
                if (!VisibilityCheckObject.GetComponent<Renderer>().isVisible || !VisibilityCheckObject.GetComponent<Renderer>().IsVisibleFrom(Camera.main))
                {
                    resetToOriginTransform();
                }
            }
        }

		if (Input.GetKeyDown ("space"))
		{
			Debug.Log("reset MMDrag");
			ObjectToDrag.transform.position = new Vector3(0,0,0);
		}

    }


    public void resetToOriginTransform()
    {
        iTween.MoveTo(ObjectToDrag, new Vector3(0, 0, 0), 1f);

    }

	}
