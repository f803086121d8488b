/*
 * Floats this GUIText upward and fades it out once StartMoving is called, destroying the object
 * when alpha reaches zero.
 */
using UnityEngine;
[System.Serializable]
public class GuiTextScript : MonoBehaviour 
{
	public float scroll;
	public float duration;
	public float alpha;
	private bool Move;
	public GuiTextScript ()
	{
		scroll = 0.05f;
		duration = 1.5f;
	}

	public virtual void Start () 
	{
		alpha = 1;
	}

	public virtual void StartMoving () 
	{
		Move = true;
	}

	public virtual void Update () 
	{
		if ( Move == false ) return;
		if (alpha > 0) {
			Vector3 pos = transform.position;
			pos.y = transform.position.y+scroll*Time.deltaTime;
			transform.position = pos;
			// With duration 1.5, alpha falls from 1 to 0 over 1.5 seconds.
			alpha -= Time.deltaTime/duration;
			Color v = GetComponent<GUIText>().material.color;
			v.a = alpha;
			GetComponent<GUIText>().material.color = v;
		} else Destroy(gameObject);
	}
}
