/*
 * Counts fixed steps up to timeDestroy and then destroys the object. While effect is set, the
 * first step spawns effectDestroy, and each step either tints the collected materials toward
 * colorEnd or lowers their alpha by giaSoHieuUng.
 */
using UnityEngine;
using System.Collections.Generic;

public class DestroyTimer: MonoBehaviour {
	
	public int timeDestroy = 50;
	public Transform effectDestroy;
	public bool effect = true;
	public float giaSoHieuUng = 0.01f;
	public bool convertColor = true;
	public Color colorEnd = Color.red;
	public List<string> nameStop = new List<string>();
	private int dTime;
	private List<Material> mater = new List<Material>();
	private bool setFirst = true;
	
	void Start () {
		Modules.GetAllMaterial(transform, nameStop, mater);
	}
	
	void FixedUpdate () {
		if(dTime < timeDestroy)
		{
			// Check hiệu ứng tan ra
			if(effect)
			{
				if(setFirst)
				{
					setFirst = false;
					if(effectDestroy != null)
					{
						Instantiate(effectDestroy, transform.position, Quaternion.identity);
					}
				}
				
				foreach(Material item in mater)
				{
					Color dColor = item.color;
					if(convertColor)
					{
						// Lerp by a fixed fraction each step, so the gap shrinks geometrically: at
						// 0.01 about 60% of it still remains after the default 50 steps.
						dColor = Color.Lerp(dColor, colorEnd, giaSoHieuUng);
					}
					else
					{
						dColor.a -= giaSoHieuUng;
					}
					item.color = dColor;
				}
			}
			dTime++;
		}
		else
		{
			Destroy(gameObject);
		}
	}
}
