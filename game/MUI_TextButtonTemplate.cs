/*
 * Holds static styling defaults for text buttons, and adds a text shadow once at startup. On
 * Start, if shadows are enabled and the object has children, it adds MUI_CreateTextShadow to the
 * first child that has a TextMesh. If no child has one, it logs an error instead. The component
 * then destroys itself, so it does its work once per button and costs nothing per frame.
 */
using UnityEngine;

/// <summary>
/// These statics are shared by every button that uses the template; only the shadow flag is read
/// here.
/// </summary>
public class MUI_TextButtonTemplate : MonoBehaviour {
	
	public static bool setButtonScale 		= true;
	public static bool setButtonQuad 		= true;
	public static bool setButtonMaterial 		= true;
	
	public static bool setTextScale 		= true;
	public static bool setTextColor 		= true;
	public static bool setTextOffsetZ 		= true;
	public static bool setTextSize 			= true;
	public static bool setSetupTextScale 		= true;
	public static bool setSetupTextArea 		= true;
	public static bool setClearRigidBody 		= true;
	public static bool setClearSetupSlice 		= true;
	
	public static bool createShadow 		= true;
	
	public static Vector3 buttonScale 		= new Vector3(4f, 1f, 1f);
	public static string buttonMaterial 		= "Assets/Textures/UI/Testowe/UI_button_main3.mat";
	public static string buttonMaterialSliced 	= "Assets/Textures/UI/Testowe/UI_button_final.mat";
	
	public static Vector3 textScale 		= new Vector3(1f, 1f, 1f);
	public static Color textColor 			= new Color(1f, 1f, 1f, 1f);
	public static float textOffsetZ 		= -0.2f;
	public static float textCharacterSize 		= 0.13f;
	public static int textFontSize 			= 33;
	public static float textAreaWidth 		= 0.9f;
	public static float textAreaHeight 		= 1f;
	
	public static Color shadowTextColor 		= new Color(0f, 0f, 0f, 1f);
	public static Vector3 shadowTextOffset 		= new Vector3(0.03f, -0.03f, 0.1f);
	
	void Start () {
		if(createShadow && transform.childCount > 0){
			TextMesh tm = GetChildTextMesh();
			if(tm != null){
				tm.gameObject.AddComponent<MUI_CreateTextShadow>();
			} else {			
				// Prepends each ancestor's name, giving a path such as Root/Panel/Button, so the
				// log shows which button has no text.
				string obName = gameObject.name;
				Transform p = transform.parent;
				while(p != null){
					obName = p.gameObject.name + "/" + obName;
					p = p.parent;
				}
				Debug.LogError("TextMesh child not found - " + obName);
			}
		}
		Destroy(this);
	}
	
	
	/// <summary>
	/// Returns the first direct child that has a TextMesh, in child order, or null; grandchildren
	/// are not searched.
	/// </summary>
	protected TextMesh GetChildTextMesh(){
		for(int i = 0; i<transform.childCount; i++){
			TextMesh tm = transform.GetChild(i).gameObject.GetComponent<TextMesh>();
			if(tm != null)return tm;
		}
		return null;
	}
	
	public void UpdateInEditor(){
	}
	
}
