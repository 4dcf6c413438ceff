/*
 * Keeps a fog texture in this object's material slot _DecalTex, centred on the transform and
 * covering sizeMap. Every timeRequest seconds it refills the texture with fogOfWarColor and cuts a
 * transparent circle around each registered unit of the current team. In the same pass it lights
 * MCG-Tree foliage inside those circles and returns last pass's foliage to its layer. For other
 * teams' units that pass CheckExitsChaController, it reports whether any own unit has them within
 * its radiusFog. Units add and remove themselves through the static RegisterFog and RemoveFog, so
 * one list serves every controller.
 */
using System.Collections.Generic;
using UnityEngine;

public class FogOfWarController : MonoBehaviour
{
    /// <summary>
    /// World extent the texture covers; its x/y ratio sets the texture height.
    /// </summary>
    public Vector2 sizeMap = new Vector2(50, 50);
    public int textureSizeWidth = 256;
    private int textureSizeHeight;
    public Color fogOfWarColor;
    public float timeRequest = 1.0f;
    /// <summary>
    /// Per-axis factor on the world offset before it becomes pixels; -1 flips that axis on the
    /// texture.
    /// </summary>
    public Vector2 vecDirection = new Vector2(1, 1);
    public FilterMode filterMode;
    /// <summary>
    /// Zero lets every own unit clear fog; otherwise only units that
    /// CameraController.CheckInRangeCamera accepts for this range do.
    /// </summary>
    public float rangeHandle;

    Texture2D texture;
    Color[] pixels;
    Vector2 pixelsPerUnit;
    /// <summary>
    /// Pixel that this object's own position maps to.
    /// </summary>
    Vector2 centerPixel;

    /// <summary>
    /// Foliage colliders lit in the previous pass, to be restored at the start of the next.
    /// </summary>
    private List<Collider> objectAround = new List<Collider>();
    /// <summary>
    /// Static, so every controller in the scene iterates the same list; an entry stays until
    /// RemoveFog removes it.
    /// </summary>
    private static List<RegisterFogOfWar> register = new List<RegisterFogOfWar>();

    // Use this for initialization
    void Start()
    {
        Renderer gRender = GetComponent<Renderer>();
        Material gMaterial = null;
        if (gRender != null)
        {
            gMaterial = gRender.material;
        }

        // Without a renderer material nothing is built or scheduled, so UpdateFog never runs.
        if (gMaterial == null) return;

        float ratio = sizeMap.x / sizeMap.y;
        // Height follows the map's aspect: a 50x50 map at width 256 gives height 256, and a 100x50
        // map gives 128.
        textureSizeHeight = Mathf.RoundToInt(textureSizeWidth / ratio);

        // Init new texture
        texture = new Texture2D(textureSizeWidth, textureSizeHeight, TextureFormat.ARGB32, false);
        gMaterial.SetTexture("_DecalTex", texture);
        texture.wrapMode = TextureWrapMode.Clamp;
        texture.filterMode = filterMode;

        // GetPixels here only sizes the buffer, because ClearPixels overwrites every entry before
        // the first Apply.
        pixels = texture.GetPixels();
        ClearPixels();
        ApplyTextureColor();

        // With 256 pixels over 50 units, pixelsPerUnit is 5.12 on each axis.
        pixelsPerUnit.x = textureSizeWidth / sizeMap.x;
        pixelsPerUnit.y = textureSizeHeight / sizeMap.y;
        centerPixel = new Vector2(textureSizeWidth * 0.5f, textureSizeHeight * 0.5f);

        // UpdateFog runs at once and then every timeRequest seconds until OnDestroy cancels it.
        InvokeRepeating("UpdateFog", 0.0f, timeRequest);
    }

    // Update filter mode
    public void UpdateFilterMode(FilterMode newFilterMode)
    {
        // Needs the texture made in Start.
        filterMode = newFilterMode;
        texture.filterMode = filterMode;
    }

    // Add new object
    public static void RegisterFog(RegisterFogOfWar registerFogOfWar)
    {
        register.Add(registerFogOfWar);
    }

    // Remove an object
    public static void RemoveFog(RegisterFogOfWar registerFogOfWar)
    {
        register.Remove(registerFogOfWar);
    }

    // Clear color on map
    private void ClearPixels()
    {
        // Clear all pixel
        for (int i = 0; i < pixels.Length; i++)
            pixels[i] = fogOfWarColor;
    }

    // Apply new color
    private void ApplyTextureColor()
    {
        texture.SetPixels(pixels);
        texture.Apply(false);
    }

    // Create a circle
    private void CreateCircle(float originX, float originY, float radius)
    {
        int textureSize = pixels.Length;

        // Calculate the size on texture 2d
        float rangeOfTexture = radius * (pixelsPerUnit.x + pixelsPerUnit.y) / 2.0f;

        // Goto from top to bottom
        int rangeTMinus = Mathf.RoundToInt(rangeOfTexture);
        int rangeTPlus = -Mathf.RoundToInt(rangeOfTexture);

        // Goto from left to right
        int rangeLMinus = -Mathf.RoundToInt(rangeOfTexture);
        int rangeLPlus = -rangeLMinus;

        // Setup
        if (originX - rangeOfTexture <= 0) rangeLMinus = -Mathf.RoundToInt(originX);
        if (originX + rangeLPlus >= textureSizeWidth) rangeLPlus = textureSizeWidth - 1 - Mathf.RoundToInt(originX);

        for (int i = rangeTPlus; i <= rangeTMinus; i++)
        {
            for (int j = rangeLMinus; j <= rangeLPlus; j++)
            {
                // Check
                if ((j * j) + (i * i) <= rangeOfTexture * rangeOfTexture)
                {
                    // Calculate tru vi tri
                    int trueX = Mathf.RoundToInt(originY + i) * textureSizeWidth + Mathf.RoundToInt(originX + j);

                    if (trueX >= 0 && trueX < textureSize)
                    {
                        // Fully transparent pixels let the scene show through the fog.
                        pixels[trueX] = new Color(0, 0, 0, 0);
                    }
                }
            }
        }
    }

    // Create a circle
    private void HandleCircle(RegisterFogOfWar regis)
    {
        Vector3 directionVec = regis.transform.position - transform.position;
        // The world offset from this object is scaled to pixels and shifted to the centre: with
        // vecDirection (1,1), an offset of (10, 0, -5) at 5.12 pixels per unit and centre
        // (128,128) lands at (179.2, 102.4); world z becomes texture y.
        float x1 = vecDirection.x * directionVec.x * pixelsPerUnit.x + centerPixel.x;
        float z1 = vecDirection.y * directionVec.z * pixelsPerUnit.y + centerPixel.y;

        // Create a circle
        CreateCircle(x1, z1, regis.radiusFog);
    }

    // Update new fog
    private void UpdateFog()
    {
        // Fog is rebuilt from scratch every pass, so areas no unit covers any more are fogged
        // again.
        ClearPixels();

        // Setup for old object
        foreach (Collider obj in objectAround)
        {
            // Foliage lit in the last pass, unless destroyed since, goes back to its normal layer
            // before being lit again below.
            if (obj != null)
                Modules.SetLayer(obj.gameObject, "MCG-Tree", true);
        }

        // A fresh list means only foliage lit in this pass is restored next time.
        objectAround = new List<Collider>();

        // Update
        foreach (RegisterFogOfWar item in register)
        {
            // Is my object
            if (item.numberTeam == Modules.GetTeamNow())
            {
                if (rangeHandle != 0)
                {
                    if (!CameraController.CheckInRangeCamera(item.transform.position, rangeHandle))
                    {
                        continue;
                    }
                }

                // Goto calculate
                HandleCircle(item);

                // Setup foliage
                Collider[] hitColliders = Physics.OverlapSphere(item.transform.position, item.radiusFog);
                // Foliage is found by a physics overlap with radiusFog, and only colliders on the
                // MCG-Tree layer are switched and remembered.
                for (int i = 0; i < hitColliders.Length; i++)
                {
                    if (hitColliders[i].gameObject.layer == LayerMask.NameToLayer("MCG-Tree"))
                    {
                        Modules.SetLayer(hitColliders[i].gameObject, "MCG-TreeLight", true);
                        objectAround.Add(hitColliders[i]);
                    }
                }
            }
            else // Check object
            {
                if (item.CheckExitsChaController())
                {
                    bool checkVisible = false;
                    // An object carrying SkillInvisible stays hidden: checkVisible remains false
                    // without any distance test.
                    if (item.transform.GetComponent<SkillInvisible>() == null)
                    {
                        // This visibility test ignores rangeHandle, so every own unit counts here.
                        for (int i = 0; i < register.Count; i++)
                        {
                            if (register[i].numberTeam == Modules.GetTeamNow())
                            {
                                // Distance is measured in the ground plane (x, z), ignoring
                                // height; being inside one own unit's radiusFog is enough.
                                Vector2 enemyVec = new Vector2(item.transform.position.x, item.transform.position.z);
                                Vector2 myVec = new Vector2(register[i].transform.position.x, register[i].transform.position.z);

                                if (Vector2.Distance(enemyVec, myVec) <= register[i].radiusFog)
                                {
                                    checkVisible = true;
                                    break;
                                }
                            }
                        }
                    }
                    item.CommandShowHideObject(checkVisible);
                }
            }
        }

        // Goto apply new fog
        ApplyTextureColor();
    }

    // Huy bo
    void OnDestroy()
    {
        // Stops the repeating UpdateFog scheduled in Start.
        CancelInvoke();
    }
}
