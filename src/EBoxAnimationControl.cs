/*
 * Moves the lid and the boards away from their start positions over two seconds. It can stop that
 * motion and snap both objects back to the local positions recorded in Start.
 */
using UnityEngine;
using TouchScript.Gestures;


public class EBoxAnimationControl : MonoBehaviour {

	public GameObject EBoxDeckel;
	public GameObject Boards;

	Vector3 EBoxDeckelStartPos;
	Vector3 BoardsStartPos;

	// Use this for initialization
	void Start () {

		EBoxDeckelStartPos = EBoxDeckel.transform.localPosition;
		BoardsStartPos = Boards.transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void StartEBoxAnimation()
	{
		iTween.MoveBy(EBoxDeckel, new Vector3(0,0,100f), 2);
		iTween.MoveBy(Boards, new Vector3(0,0,2f), 2);
	}
	
	public void StopEBoxAnimation()
	{
		// Tweens are stopped before the reset so they cannot keep moving the objects afterwards.
		iTween.Stop(EBoxDeckel);
		iTween.Stop(Boards);
		EBoxDeckel.transform.localPosition = new Vector3(EBoxDeckelStartPos.x, EBoxDeckelStartPos.y , EBoxDeckelStartPos.z);
		Boards.transform.localPosition = new Vector3(BoardsStartPos.x, BoardsStartPos.y , BoardsStartPos.z);
	}
}
