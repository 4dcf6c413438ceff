/*
 * Draws a GUI minimap: backgroundMap around the map rect, contentMap and an icon texture inside
 * it, and a frame where the camera looks. Start scales the settings by Modules.GetPercentageScenes
 * and may restore a saved rect. UpdateMiniMap clamps position and size and switches to an icon
 * form when both sides hit the lower limit. It also refreshes the scales that OnGUI and
 * FixedUpdate use. Every few fixed steps FixedUpdate redraws icons for RegisterFogOfWar children
 * of inTheMap. A click on the map moves this object to the clicked world point; in icon form it
 * restores the full size instead.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapController : MonoBehaviour {
	
	public string mapName = "MapGame01";
	public int zIndex = 100;
	/// <summary>
	/// Pixel size of the icon texture; zero falls back to location's width and height.
	/// </summary>
	public Vector2 sizeContentMap = new Vector2(0, 0);
	/// <summary>
	/// Margins around location that form the background rect; borderCopy keeps them as set, and
	/// UpdateMiniMap rescales them per zoom.
	/// </summary>
	public Rect border = new Rect(0, 0, 0, 0);
	public Transform inTheMap;
	public List<TeamIconMiniMap> teamIcon = new List<TeamIconMiniMap>();
	public Texture backgroundMap;
	public Texture contentMap;
	public Rect location = new Rect(0, 0, 0, 0);
	/// <summary>
	/// x and y are the minimum width and height, width and height the maximum; all-zero is replaced
	/// by a default.
	/// </summary>
	public Rect limitMiniMap = new Rect(0, 0, 0, 0);
	public bool allowOverlay = true;
	public Vector2 soGiaMinMap = new Vector2(5, 5);
	public bool autoLoadLocation = false;
	
	private Rect locaBackground = new Rect(0, 0, 0, 0);
	/// <summary>
	/// Size of the camera frame drawn in OnGUI, rescaled with zoom from sizeMapNowCopy.
	/// </summary>
	public float widthMapNow = 20;
	private float heightMapNow = 10;
	public float borderMapNow = 1;
	public Color colorMapNow = Color.white;
	public bool activeZoom = false;
	public bool activeMove = false;
	public bool activeClick = false;
	/// <summary>
	/// Fixed steps FixedUpdate counts with runTime between icon redraws.
	/// </summary>
	public int timeRequest = 10;
	public Texture minMap;
	public FilterMode filterMode;
	/// <summary>
	/// World x/z extent mapped onto location, with the world origin at the rect's centre.
	/// </summary>
	public Vector2 sizeMap3D;

	private Vector2 tyLe;
	/// <summary>
	/// Screen units per world unit: location's size over sizeMap3D.
	/// </summary>
	private Vector2 tyLeMap3D;
	private Texture2D texture;
	private Color[] pixels;
	private Vector2 pixelsPerUnit;

	private int runTime = 0;
	/// <summary>
	/// Rect last given to SetNewLocation; zoom ratios are taken against it, and ResetLocation
	/// returns to it.
	/// </summary>
	private Rect locationCopy = new Rect(0, 0, 0, 0);
	/// <summary>
	/// Last accepted rect before percentage scaling: a move-only or zoom-only update takes its
	/// missing parts from it, and a rejected overlap falls back to it.
	/// </summary>
	private Rect locationOld = new Rect(0, 0, 0, 0);
	private Rect borderCopy = new Rect(0, 0, 0, 0);
	private Vector2 sizeMapNowCopy;
	/// <summary>
	/// True in icon form: OnGUI draws only minMap, FixedUpdate skips redraws, and a click restores
	/// full size.
	/// </summary>
	private bool bShowButton = false;
	private Vector2 mouseDown;
	
	// Use this for initialization
	void Start () 
	{
		// Setup
		tyLe = Modules.GetPercentageScenes();
		// SetNewLocation builds the texture and limits from the inspector rect before the frame
		// size and border width are scaled by tyLe.
		SetNewLocation(location);
		SetNewBorder(border);
		SetNewWidthMapNow(widthMapNow);
		SetNewBorderMapNow(borderMapNow);
		
		// Setup new location
		Rect newLocation = location;
		
		if(autoLoadLocation)
		{
			// Expects four ';'-separated numbers, the format SaveLocation writes.
			string loadData = SaveLoadData.LoadData(mapName, true);
			if(loadData != string.Empty)
			{
				string []dataArray = loadData.Split(';');
				newLocation = new Rect(
					float.Parse(dataArray[0]),
					float.Parse(dataArray[1]),
					float.Parse(dataArray[2]),
					float.Parse(dataArray[3]));
			}
		}
		
		// Both flags are set, so the loaded or inspector rect is taken whole, with clamping and
		// limits applied.
		UpdateMiniMap(newLocation, true, true);
		// Rebuilds the texture and pixel scale for the location that UpdateMiniMap has just set.
		SetNewSizeContentMap(sizeContentMap);
	}
	
	// Save bang code
	public void SaveLocation()
	{
		// Saves the unscaled rect, so Start can feed it back through UpdateMiniMap.
		string saveData = locationOld.x + ";" + locationOld.y + ";" + locationOld.width + ";" + locationOld.height;
		SaveLoadData.SaveData(mapName, saveData, true);
	}
	
	// Set new location
	public void SetNewLocation(Rect newLocation)
	{
		location = newLocation;
		locationCopy = location;
		locationOld = locationCopy;
		SetNewSizeContentMap(sizeContentMap);
	}
	
	// Set new size content map
	public void SetNewSizeContentMap(Vector2 newSizeContentMap)
	{
		sizeContentMap = newSizeContentMap;
		if(sizeContentMap == Vector2.zero)
		{
			// Setup default
			sizeContentMap = new Vector2(location.width, location.height);
		}
		
		// Setup new ratio
		pixelsPerUnit.x = sizeContentMap.x / location.width;
		pixelsPerUnit.y = sizeContentMap.y / location.height;
		
		// Init new texture, in place of the one made by an earlier call
		if(texture != null)
			Destroy(texture);
		texture = new Texture2D((int)sizeContentMap.x, (int)sizeContentMap.y, TextureFormat.ARGB32, false);
		texture.wrapMode = TextureWrapMode.Clamp;
		texture.filterMode = filterMode;
		
		pixels = texture.GetPixels();
		ClearPixels();
		ApplyTextureColor();
		
		// Setup
		SetNewLimitMiniMap(limitMiniMap);
	}
	
	// Set new limit point mapp
	public void SetNewLimitMiniMap(Rect newLimit)
	{
		limitMiniMap = newLimit;
		// With content 200x150 and soGiaMinMap (5,5), the default is a minimum of 195x145 and a
		// maximum of 200x150.
		if(limitMiniMap == new Rect(0, 0, 0, 0))
		{
			// The default limit uses the content size as the maximum size, and as the minimum less
			// the icon margin, so the map at its content size is not taken for its icon form.
			limitMiniMap = new Rect(
				sizeContentMap.x - soGiaMinMap.x, 
				sizeContentMap.y - soGiaMinMap.y, 
				sizeContentMap.x, 
				sizeContentMap.y);
		}
	}
	
	// Set new border
	public void SetNewBorder(Rect newBorder)
	{
		border = newBorder;
		borderCopy = border;
	}
	
	// Set new widthmap now
	public void SetNewWidthMapNow(float newWidthMapNow)
	{
		widthMapNow = newWidthMapNow;
		// Height follows Modules.GetRatioWidthHeigh, and both sides are scaled by tyLe.y only:
		// width 20, ratio 2 and tyLe.y 1.5 give 30 by 15.
		heightMapNow = (widthMapNow / Modules.GetRatioWidthHeigh()) * tyLe.y;
		widthMapNow = widthMapNow * tyLe.y;
		
		// Copy
		sizeMapNowCopy = new Vector2(widthMapNow, heightMapNow);
	}
	
	// Set new border map now
	public void SetNewBorderMapNow(float newBorderMapNow)
	{
		borderMapNow = newBorderMapNow;
		float tLeComlx = tyLe.x;
		if(tyLe.y > tyLe.x)
			tLeComlx = tyLe.y;
		
		// Scales by the larger tyLe axis and rounds up, never below 1: 1 at tyLe (0.8, 1.3) gives
		// 2.
		borderMapNow = Mathf.CeilToInt(borderMapNow * tLeComlx);
		if(borderMapNow < 1)
		{
			borderMapNow = 1;
		}
	}
	
	// Update mini map
	public void UpdateMiniMap(Rect newLocation, bool zoom, bool move)
	{
		// With neither flag nothing changes.
		if(!zoom && !move)
			return;
		
		// Rutan gon
		if(!zoom)
		{
			newLocation.width = locationOld.width;
			newLocation.height = locationOld.height;
		}
		else if (!move)
		{
			newLocation.x = locationOld.x;
			newLocation.y = locationOld.y;
		}
		
		// Kiem tra location
		if(location == new Rect(0, 0, 0, 0))
		{
			SetNewLocation(newLocation);
		}
		
		// Setup new ratio
		Vector2 ratio = new Vector2(sizeContentMap.x / newLocation.width, sizeContentMap.y / newLocation.height);
		
		// Chuyen doi border
		border = new Rect(borderCopy.x / ratio.x, borderCopy.y / ratio.y,
			borderCopy.width / ratio.x, borderCopy.height / ratio.y);
		border = Modules.SetPercentageRect(border);
		
		// Kiem tra vi tri
		if(newLocation.x - (border.x / tyLe.x) < 0)
		{
			newLocation.x = border.x / tyLe.x;
		}
		if(newLocation.y - (border.y / tyLe.y) < 0)
		{
			newLocation.y = border.y / tyLe.y;
		}
		if(newLocation.x + (border.width / tyLe.x) > Modules.GetKTCScenes().x - newLocation.width)
		{
			newLocation.x = Modules.GetKTCScenes().x - newLocation.width - (border.width / tyLe.x);
		}
		if(newLocation.y + (border.height / tyLe.y) > Modules.GetKTCScenes().y - newLocation.height)
		{
			newLocation.y = Modules.GetKTCScenes().y - newLocation.height - (border.height / tyLe.y);
		}
		
		// Kiem tra gioi han
		int checkRect = 0;
		if(newLocation.width < (limitMiniMap.x + soGiaMinMap.x))
		{
			newLocation.width = limitMiniMap.x;
			checkRect++;
		}
		if(newLocation.height < (limitMiniMap.y + soGiaMinMap.y))
		{
			newLocation.height = limitMiniMap.y;
			checkRect++;
		}
		// Upper limits only clamp and don't count toward icon form.
		if(newLocation.width > limitMiniMap.width)
		{
			newLocation.width = limitMiniMap.width;
		}
		if(newLocation.height > limitMiniMap.height)
		{
			newLocation.height = limitMiniMap.height;
		}
		
		// Kiem tra button
		if(checkRect == 2)
		{
			bShowButton = true;
		}
		else
		{
			bShowButton = false;
		}
		
		// Cap nhat
		location = Modules.SetPercentageRect(newLocation);
		locaBackground = new Rect(location.x - border.x, location.y - border.y,
			location.width + border.x + border.width, location.height + border.y + border.height);
		
		// Kiem tra insect
		if(!allowOverlay)
		{
			if(Modules.CheckListRect(Modules.GetListPointDeath(transform)))
			{
				locationOld = newLocation;
			}
			else
			{
				// Quay tro lai cu
				if(locationOld != newLocation)
				{
					UpdateMiniMap(locationOld, true, true);
				}
				return;
			}
		}
		else
		{
			locationOld = newLocation;
		}
		
		// Setup ty le xuat hien
		tyLeMap3D.x = location.width / sizeMap3D.x;
		tyLeMap3D.y = location.height / sizeMap3D.y;
		
		// Chuyen doi khung nhin
		Vector2 ratioFactor = new Vector2(newLocation.width / locationCopy.width, newLocation.height / locationCopy.height);
		widthMapNow = sizeMapNowCopy.x * ratioFactor.x;
		heightMapNow = sizeMapNowCopy.y * ratioFactor.y;
		
		// Setup new ratio
		pixelsPerUnit.x = sizeContentMap.x / location.width;
		pixelsPerUnit.y = sizeContentMap.y / location.height;
	}
	
	// Reset lai location
	public void ResetLocation()
	{
		// Returns to the reference rect, still subject to clamping and limits.
		UpdateMiniMap(locationCopy, true, true);
	}
	
	// Clear
	private void ClearPixels()
	{
		// Clear all pixel
		for (int i = 0; i < pixels.Length; i++)
			pixels[i] = new Color(0, 0, 0, 0);
	}
	
	// Apply new color
	private void ApplyTextureColor()
	{
		texture.SetPixels(pixels);
		texture.Apply(false);
	}
	
	// Add icon to map
	private void AddIconOnMap (Vector2 point, Texture2D icon)
	{
		// Setup range to add
		int rangeX = Mathf.FloorToInt(icon.width / 2.0F); 
		int rangeY = Mathf.FloorToInt(icon.height / 2.0F);
		
		// Goto from left to right
		int rangeLMinus = -rangeX;
		int rangeLPlus = -rangeLMinus;
		
		// Setup
		if(point.x - rangeX <= 0)
		{
			rangeLMinus = -(int)point.x;
		}
		if(point.x + rangeLPlus >= sizeContentMap.x)
		{
			rangeLPlus = (int)sizeContentMap.x - 1 - (int)point.x;
		}
		
		// Add icon to pixels
		for(int i=-rangeY; i<=rangeY; i++)
		{
			for(int j=rangeLMinus; j<=rangeLPlus; j++)
			{
				// Calculate colors
				Color tempColor = icon.GetPixel(j + rangeX, i + rangeY);
				if(tempColor.a > 0)
				{
					// Calculate tru vi tri
					int trueX = ((int)point.y + i) * (int)sizeContentMap.x + (int)point.x + j;
					
					if(trueX >= 0 && trueX < pixels.Length)
					{
						pixels[trueX] = tempColor;
					}
				}
			}
		} 
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Input is ignored until Modules.EffectPageIsDone passes, and while a message box or chat
		// shows.
		if(!Modules.EffectPageIsDone(transform) || Modules.MessageBoxIsShow(transform) || Modules.chatShow)
			return;
		
		if(Input.GetMouseButtonDown(0))
		{
			// Active mouse down
			mouseDown = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
		
			// A press arms a click only inside the background rect, and only when
			// Modules.CheckCanToClick allows it for this mapName and zIndex.
			if(locaBackground.Contains(mouseDown))
			{
				// Kiem tra
				if(!Modules.CheckCanToClick(transform, mouseDown, mapName, zIndex))
				{
					return;
				}
			
				activeClick = true;
			}
		}
		
		if(Input.GetMouseButtonUp(0))
		{
			if(!activeClick)
				return;

			activeClick = false;
			Vector2 tPos = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
			float dis = Vector2.Distance(tPos, mouseDown);
			
			// A release counts as a click only within Modules.GetRadiusClick of the press and
			// inside location.
			if(dis <= Modules.GetRadiusClick() && location.Contains(tPos))
			{
				if(!bShowButton)
				{
					// Luu vi tri hien tai
					if(gameObject.GetComponent<CameraController>().moveFollow)
					{
						gameObject.GetComponent<CameraController>().moveFollow = false;
						Buttons [] scripts = gameObject.GetComponents<Buttons>();
						foreach(Buttons script in scripts)
						{
							if(script.btnName == "InGameButTracker")
							{
								script.NextImageButton();
								break;
							}
						}
					}
					
					// Maps the press point back to the world: subtract the rect origin, divide by
					// tyLeMap3D, then shift by half of sizeMap3D; screen y maps to negative world
					// z.
					float posX = ((mouseDown.x - location.x) / (tyLeMap3D.x)) - (sizeMap3D.x / 2.0f);
					float posZ = ((mouseDown.y - location.y) / (tyLeMap3D.y)) - (sizeMap3D.y / 2.0f);
			
					// The delta from CameraController.GetPointDeltaCamera is taken off x and added
					// back on the flipped z axis.
					Vector3 dPos = CameraController.GetPointDeltaCamera();
					transform.position = new Vector3(posX - dPos.x, transform.position.y, -posZ + dPos.z);
				}
				else
				{
					// Phong to full map
					Vector2 ratio = new Vector2(sizeContentMap.x / locationCopy.width, sizeContentMap.y / locationCopy.height);
					border = new Rect(borderCopy.x / ratio.x, borderCopy.y / ratio.y,
						borderCopy.width / ratio.x, borderCopy.height / ratio.y);
					border = Modules.SetPercentageRect(border);
					
					// When activeZoom and activeMove are both false, UpdateMiniMap returns at once
					// and the icon form stays.
					UpdateMiniMap(new Rect(locationOld.x, locationOld.y, locationCopy.width, locationCopy.height), activeZoom, activeMove);
				}
			}
		}
	}
	
	void FixedUpdate () 
	{	
		if(bShowButton) // Khong hien thi
			return;
		
		// Redraws once every timeRequest+1 fixed steps: runTime counts from 0 up to timeRequest,
		// and the next step redraws and resets it.
		if(runTime >= timeRequest)
		{
			runTime = 0;
			// Setup new fog texture
			ClearPixels();
			
			// Setup icon
			if(inTheMap != null)
			{
				// Iterating a Transform visits only its direct children.
				foreach (Transform child in inTheMap)
				{
					RegisterFogOfWar regis = child.GetComponent<RegisterFogOfWar>();
					if(regis != null)
					{
						if(regis.showInMap)
						{
							// The first teamIcon entry matching the team decides, and its loop
							// ends even when no icon is available.
							for(int i=0; i<teamIcon.Count; i++)
							{
								if(teamIcon[i].team == regis.numberTeam)
								{
									if(regis.iconInMap != null || teamIcon[i].icon != null)
									{
										// Goto locate icon
										float x, y;
										// World x/z is shifted by half the map, converted to
										// screen units by tyLeMap3D, then to texture pixels by
										// pixelsPerUnit.
										x = (child.transform.position.x + (sizeMap3D.x / 2.0f)) * tyLeMap3D.x * pixelsPerUnit.x;
										y = (child.transform.position.z + (sizeMap3D.y / 2.0f)) * tyLeMap3D.y * pixelsPerUnit.y;
										
										if(regis.iconInMap != null)
										{
											// The cast requires a Texture2D, since AddIconOnMap
											// reads pixels with GetPixel.
											AddIconOnMap(new Vector2(x, y), (Texture2D)regis.iconInMap);
										}
										else
										{
											AddIconOnMap(new Vector2(x, y), (Texture2D)teamIcon[i].icon);
										}
									}
									break;
								}
							}
						}
					}
				}
			}
			
			// Apply new fog of war
			ApplyTextureColor();
		}
		else
		{
			runTime++;
		}
	}
	
	void OnGUI()
	{
		GUI.depth = zIndex;
		
		if(bShowButton)
		{
			// Minmap
			if(minMap != null)
			{
				GUI.DrawTexture(locaBackground, minMap);
			}
			return;
		}
		
		if(backgroundMap != null)
		{
			GUI.DrawTexture(locaBackground, backgroundMap);
		}
		if(contentMap != null)
		{
			GUI.DrawTexture(location, contentMap);
		}
		
		// Cap nhat fog of war
		GUI.DrawTexture(location, texture);
		
		// Active center screen in mini map
		Vector3 vecApp = CameraController.GetPointCamera();
		
		// Setup 
		float k1, k2;
		// The camera's world point is mapped into the rect and centred by half the frame size,
		// then kept inside location.
		k1 = location.x + ((vecApp.x + (sizeMap3D.x / 2.0f)) * tyLeMap3D.x) - (widthMapNow / 2.0f);
		k2 = location.y + ((-vecApp.z + (sizeMap3D.y / 2.0f)) * tyLeMap3D.y) - (heightMapNow / 2.0f);
		
		if(k1 < location.x)
			k1 = location.x;
		else if(k1 > location.x + location.width - widthMapNow)
			k1 = location.x + location.width - widthMapNow;
		
		if(k2 < location.y)
			k2 = location.y;
		else if(k2 > location.y + location.height - heightMapNow)
			k2 = location.y + location.height - heightMapNow;
		
		// Goto
		Rect rtB = new Rect(k1, k2, widthMapNow, heightMapNow);
		Modules.DrawScreenRectBorder(rtB, borderMapNow, colorMapNow);
	}
	
	// Setup for death
	public Rect GetLocationDeath()
	{
		// The background rect, border included.
		return locaBackground;
	}
	
	// Setup for attack
	public Rect GetLocationAttack()
	{
		// The map rect without its border.
		return location;
	}
	
	// Get Stardard
	public Rect GetLocationStandard()
	{
		// Divides each component by tyLe: location (150, 75) at tyLe (1.5, 1.5) gives (100, 50).
		return new Rect(
			location.x/tyLe.x,
			location.y/tyLe.y,
			location.width/tyLe.x,
			location.height/tyLe.y
		);
	}
}
