/*
 * Renders the main camera, and a second camera if one is set, into an off-screen render texture
 * shown on a full-screen quad whose material is one of nine color-style materials loaded from
 * Resources. OnEnable stores the static instance and calls Change, which either builds the texture
 * and binds it to every material and camera, or tears it down when IsEnabled is false. Update
 * rebuilds through Change whenever a checksum of the enabled flag and screen size differs from the
 * one stored at the last build. Set and Change read the static instance, so they need OnEnable to
 * have run first.
 */
using UnityEngine;

public class ColorSetup : MonoBehaviour 
{
	public GameObject quad;
	public Camera cam;
	public Camera cam2;

	/// <summary>
	/// Static and shared across instances; the previous texture is released and destroyed before a
	/// new one is made.
	/// </summary>
	static RenderTexture renderTexture;
	
	static public Material[] materials;
	static public int colorStyle = 0;
	
	static public ColorSetup instance;
	
	/// <summary>
	/// Scale applied to the render texture size; -1 until Change computes it.
	/// </summary>
	public float resolution = -1.0f;
	
	Renderer quadr;
	
	public void Awake()
	{
		quadr = quad.GetComponent<Renderer>();
	}
	
	int currentSettingsChecksum = 0;

	public void OnEnable()
	{
		instance = this;
		resolution = -1f;
		quad.SetActive(IsEnabled());

		Change();
	}
	
	static public bool IsEnabled()
	{
		if( TestingHelper.instance && TestingHelper.instance.dontUseColorSetup ) return false;
	
		return true;
	}
	
	int GetChangedSettingsChecksum()
	{
		int cs = 0;
		cs += IsEnabled()? 1000 : 0;
		// For example, enabled at 1920x1080 gives 1000 + 1,920,000 + 10,800,000 = 12,721,000.
		cs += Screen.width*1000 + Screen.height*10000;
		return cs;
	}
	
	static public void Set(int i)
	{
		if( materials==null ) Init();
		colorStyle = i;
		instance.quadr.material = materials[colorStyle];
	} 

	static public void Init()
	{
		if(materials == null)
		{
			materials = new Material[9];
			for(var i=0; i<9; i++)
				materials[i] = Resources.Load("COLOR_STYLE/COLOR_STYLE_" + i) as Material;
		}
	}
	
	static public bool Change()
	{
		if(materials == null)
			Init();
		
		instance.currentSettingsChecksum = instance.GetChangedSettingsChecksum();
		
		// At 400 dpi, 300/400 gives 0.75; the clamp keeps the scale between 0.5 and 1. A
		// MUI_Screen height of 768 or less, or an unknown dpi of 0, renders at full size.
		if( MUI_Screen.height <= 768 || Screen.dpi == 0 )
			instance.resolution = 1.0f;
		else
			instance.resolution = Mathf.Clamp( 300f / Screen.dpi, 0.5f, 1.0f);

		if( IsEnabled() )
		{	
			if(renderTexture != null)
			{
				renderTexture.Release();
				Destroy(renderTexture);
			}
			
			var res = instance.resolution;
			// Sizes are truncated, so 2560 at 0.75 gives 1920. The 24 requests a depth buffer.
			renderTexture = new RenderTexture((int)(Screen.width*res), (int)(Screen.height*res), 24);
			renderTexture.filterMode = FilterMode.Bilinear;
		
			// Every material samples the same texture, so Set can swap styles without rebinding.
			foreach(Material m in materials)
				m.SetTexture("_MainTex", renderTexture);
		
			instance.cam.targetTexture = renderTexture;
			instance.cam.clearFlags = CameraClearFlags.SolidColor;
			
			if( instance.cam2 != null )
				instance.cam2.targetTexture = renderTexture;
				
			instance.quad.SetActive(true);
		
			instance.quadr.material = materials[colorStyle];
			// Starting gain; Update then overwrites it on the shared material each frame.
			instance.quadr.material.SetFloat("_gain", 3f);

			var lsc = instance.quad.transform.localScale;

			lsc.y = 10;
			// The quad height stays 10 and its width follows the aspect, so 1920x1080 gives about
			// 17.78.
			lsc.x = (10f * Screen.width) / Screen.height;

			instance.quad.transform.localScale = lsc;
		}
		else
		{
			instance.resolution = 1.0f;
			instance.cam.targetTexture = null;
			instance.cam.clearFlags = CameraClearFlags.Skybox;
			instance.quad.SetActive(false);

			if(renderTexture != null)
			{
				renderTexture.Release();
				Destroy(renderTexture);
			}
		}

		return true;
	}

	static public string GetResolutionText()
	{
		if( instance == null ) return string.Empty;
		var w = Screen.width;
		var h = Screen.height;
		// At scale 0.75 on 2560x1440 this reports "1920x1080".
		if( instance.resolution < 1.0f )
		{
			var k = instance.resolution;
			w = (int)(w * k);
			h = (int)(h * k);
		}
		
		return string.Empty + w + "x" + h;
	}
	
	public void Update()
	{
		bool needToChange = false;
		
		var cs = GetChangedSettingsChecksum();
		if( currentSettingsChecksum != cs )
			needToChange = true;
			
		if( needToChange )
			Change();
			
		if( PlaneCamera.t != null && Weather.sun != null )
		{
			var dot = Vector3.Dot( Weather.sun.forward, PlaneCamera.t.forward );
			// Only negative dot values count, so gain falls from 3 to 2.4 as the camera's forward
			// turns opposite the sun's forward, at dot = -1.
			dot = Mathf.Min(0, dot);
			quadr.sharedMaterial.SetFloat("_gain", 3 - 0.6f*dot*dot );
		}
	}
}
