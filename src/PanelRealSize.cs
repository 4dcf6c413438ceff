/*
 * Draws imageContent in an IMGUI rect placed at one of nine screen anchors. When linkContent is
 * set, a click inside the rect loads that scene. Start computes the rect once from the screen
 * size, so later resolution changes are not followed.
 */
using UnityEngine;

public class PanelRealSize : MonoBehaviour 
{
	public bool scaleHorizontal = false;
	public bool scaleVertical = false;
	
	/// <summary>
	/// Size in pixels. With a scale flag on an axis anchored to an edge, the value turns into a
	/// margin subtracted from the screen size; on a centred axis the flag gives the full screen
	/// size.
	/// </summary>
	public Vector2 realSize = new Vector2(320, 50);
	
	public Texture imageContent;
	
	public int depthGui = 0;
	
	public TextAnchor anchorText = TextAnchor.LowerLeft;
	
	private Rect localShow = new Rect(0,0,0,0);
	
	public string linkContent = string.Empty;
	
	void Start()
	{
		Vector2 temPos = new Vector2(0, 0);
		
		if (anchorText == TextAnchor.UpperLeft)
		{
			if (scaleHorizontal)
			{
				// Example: UpperLeft on an 800 px wide screen, with realSize.x 20 and
				// scaleHorizontal, gives width 780 starting at x 0.
				realSize.x = Screen.width - realSize.x;
			}
			if (scaleVertical)
			{
				realSize.y = Screen.height - realSize.y;
			}
			
			temPos = new Vector2(0, 0);
			
		} else if (anchorText == TextAnchor.UpperCenter)
		{
			if (scaleHorizontal)
			{
				realSize.x = Screen.width;
			}
			if (scaleVertical)
			{
				realSize.y = Screen.height - realSize.y;
			}
			
			temPos = new Vector2((Screen.width - realSize.x)/2, 0);
			
		} else if (anchorText == TextAnchor.UpperRight)
		{
			if (scaleHorizontal)
			{
				realSize.x = Screen.width - realSize.x;
			}
			if (scaleVertical)
			{
				realSize.y = Screen.height - realSize.y;
			}
			
			temPos = new Vector2(Screen.width - realSize.x, 0);
			
		} else if (anchorText == TextAnchor.MiddleLeft)
		{
			if (scaleHorizontal)
			{
				realSize.x = Screen.width - realSize.x;
			}
			if (scaleVertical)
			{
				realSize.y = Screen.height;
			}
			
			temPos = new Vector2(0, (Screen.height - realSize.y)/2);
			
		} else if (anchorText == TextAnchor.MiddleCenter)
		{
			if (scaleHorizontal)
			{
				realSize.x = Screen.width;
			}
			if (scaleVertical)
			{
				realSize.y = Screen.height;
			}
			
			temPos = new Vector2((Screen.width - realSize.x)/2, (Screen.height - realSize.y)/2);
			
		} else if (anchorText == TextAnchor.MiddleRight)
		{
			if (scaleHorizontal)
			{
				realSize.x = Screen.width - realSize.x;
			}
			if (scaleVertical)
			{
				realSize.y = Screen.height;
			}
			
			temPos = new Vector2(Screen.width - realSize.x, (Screen.height - realSize.y)/2);
			
		} else if (anchorText == TextAnchor.LowerLeft)
		{
			if (scaleHorizontal)
			{
				realSize.x = Screen.width - realSize.x;
			}
			if (scaleVertical)
			{
				realSize.y = Screen.height - realSize.y;
			}
			
			temPos = new Vector2(0, Screen.height - realSize.y);
			
		} else if (anchorText == TextAnchor.LowerCenter)
		{
			if (scaleHorizontal)
			{
				realSize.x = Screen.width;
			}
			if (scaleVertical)
			{
				realSize.y = Screen.height - realSize.y;
			}
			
			temPos = new Vector2((Screen.width - realSize.x)/2, Screen.height - realSize.y);
			
		} else if (anchorText == TextAnchor.LowerRight)
		{
			if (scaleHorizontal)
			{
				realSize.x = Screen.width - realSize.x;
			}
			if (scaleVertical)
			{
				realSize.y = Screen.height - realSize.y;
			}
			
			temPos = new Vector2(Screen.width - realSize.x, Screen.height - realSize.y);
			
		}
		
		// Example: an 800×480 screen, LowerCenter and size (320,50) with no scaling give
		// (240,430,320,50); with scaleHorizontal the rect becomes (0,430,800,50).
		localShow = new Rect(temPos.x, temPos.y, realSize.x, realSize.y);
	}
	
	void OnGUI() 
	{
		GUI.depth = depthGui;
		
		if (imageContent != null)
		{
			GUI.DrawTexture(localShow, imageContent);
		}
	}
	
	void Update()
	{
		// Clicks do nothing without a link, while the page effect is still running, or while a
		// message box is shown.
		if (linkContent == string.Empty) return;
		
		if (!Modules.EffectPageIsDone(transform)) return;
		
		if (Modules.MessageBoxIsShow(transform)) return;
		
		if (Input.GetMouseButtonDown(0))
		{
			// Mouse y is flipped to GUI coordinates before the hit test against localShow.
			Vector2 tempVector = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
			if (localShow.Contains(tempVector))
			{
				Application.LoadLevel(linkContent);
			}
		}
	}
}
