/*
 * Zooms objectToScale around a pivot point, driven by the mouse wheel and by a TouchScript
 * ScaleGesture on the same object. Its localScale.x is kept between minZoom and maxZoom. Before a
 * wheel zoom-in or a gesture step, a ray from the main camera's viewport centre can move the pivot
 * to whatever it hits. ZoomAround then scales the object and shifts it so the pivot point stays
 * fixed.
 */
using UnityEngine;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;
using System;

public class ZoomObject : MonoBehaviour {

    public Transform pivot;
    public Transform cam;

    public GameObject ColliderGameObject;

    public bool useRayCastPivot;

    public GlobalVars GV;

    public float maxZoom = 2.0f;
    public float minZoom = 0.8f;

	void Start () {
        targetScale = objectToScale.gameObject.transform.localScale;
    }

    void CreateRayCast()
    {
        // ColliderGameObject is switched on only for the raycast so it can be hit, then switched
        // off again. If nothing is hit within 20 units, the pivot stays where it was.
        if (useRayCastPivot) {
            ColliderGameObject.SetActive(true);
            
            Ray ray = Camera.main.ViewportPointToRay(new Vector3(0.5f , 0.5f , 0));
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 20)) {
                Debug.DrawLine(ray.origin, hit.point);
                pivot.position = hit.point;
            } else {

            }
            ColliderGameObject.SetActive(false);
        }
    }

	// Update is called once per frame
	void Update () {

        // When GV is set and has an active hotspot, maxZoom is overwritten every frame, so the
        // inspector value only applies without one. For example, scale 2.5 times 1.2 gives 3.0,
        // which is allowed for Control_Panel (3.5) but not otherwise (2.6).
        if (GV != null && GV.getActiveHotspot() != null) {
            if (GV.getActiveHotspot().name.Contains("Control_Panel")) {
                maxZoom = 3.5f;
            } else {
                maxZoom = 2.6f;
            }
        }

        if (Input.GetAxis("Mouse ScrollWheel") > 0) {
            CreateRayCast();

            float newzoom = objectToScale.gameObject.transform.localScale.x * 1.2f;
            
            if (newzoom <= maxZoom) {
                ZoomAround(pivot, 1.2f);
            }
        }

        // Zooming out does not cast the ray again, so it uses the pivot from the last zoom-in.
        if (Input.GetAxis("Mouse ScrollWheel") < 0) {
            float newzoom = objectToScale.gameObject.transform.localScale.x * 0.8f;
            if (newzoom >= minZoom) {
                ZoomAround(pivot, 0.8f);
            }
        }
	}

    void OnEnable()
    {
        
        // Subscribing here and unsubscribing in OnDisable keeps a re-enable from attaching the
        // handler twice.
        if (GetComponent<ScaleGesture>()) {
            GetComponent<ScaleGesture>().StateChanged += changeScaleHandler;
        }
    }

    void OnDisable()
    {
        if (GetComponent<ScaleGesture>()) {
            GetComponent<ScaleGesture>().StateChanged -= changeScaleHandler;
        }
    }

    void changeScaleHandler(object sender, EventArgs e)
    {
        CreateRayCast();
        // The cast requires the ScaleGesture to be a SimpleScaleGesture. The limit is checked on
        // the x scale that this step would produce.
        deltaScale = ((SimpleScaleGesture)GetComponent<ScaleGesture>()).LocalDeltaScale;

        Vector3 resultScale = objectToScale.gameObject.transform.localScale * deltaScale;
        if (resultScale.x <= maxZoom && resultScale.x >= minZoom) {
            ZoomAround(pivot, deltaScale);
        }
        
    }

    void setScale(float scaleValue)
    {
        objectToScale.gameObject.transform.localScale = new Vector3(scaleValue, scaleValue, scaleValue);
    }

    public GameObject objectToScale;

    private float deltaScale;
    private Vector3 targetScale;

    /// <summary>
    /// Scales the offset from the pivot by the same factor as the object. With the object at
    /// (2,0,0), the pivot at the origin and RS 1.2, the scale grows by 1.2 and the position becomes
    /// (2.4,0,0), so the point under the pivot stays put.
    /// </summary>
    private void ZoomAround(Transform pivotGO, float RS)
    {
        var groupPosition = objectToScale.transform.position;
        var pivotPosition = pivotGO.transform.position;
        var groupScale = objectToScale.transform.localScale * RS;
        var groupOriginalPos = groupPosition - pivotPosition;
        var groupNewPos = groupOriginalPos * RS + pivotPosition;
        objectToScale.transform.localScale = groupScale;
        objectToScale.transform.position = groupNewPos;
    }

}
