/*
 * Sliced variant of the text button template; it adds no behaviour of its own.
 */
using UnityEngine;

public class MUI_TextButtonTemplateSliced : MUI_TextButtonTemplate {
	
}
