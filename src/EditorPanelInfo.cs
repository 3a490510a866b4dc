/*
 * Drives the mission editor's instruction strip: for each editor status it shows a localized hint
 * and a matching subset of four action buttons. update_instructions first hides all four buttons,
 * and each case then turns on only its own. The buttons therefore depend only on the status and
 * the zombie flag, never on what was shown before. The last status requested is kept in
 * actual_status_instructions.
 */
using UnityEngine;

public class EditorPanelInfo : MonoBehaviour 
{
	public tk2dTextMesh instructions_text;
	public GameObject btn_addzombie;
	public GameObject btn_addhuman;
	public GameObject btn_savecharacter;
	public GameObject btn_deletecharacter;

	public ModeEditorLocal.type_status actual_status_instructions;

	void Start()
	{

	}

	void Update()
	{
	}

	public void update_instructions(ModeEditorLocal.type_status status, bool iszombie)
	{
		actual_status_instructions = status;
		// All four buttons are reset here, so a status that enables none of them, such as cero,
		// leaves the panel with no buttons.
		btn_addzombie.SetActive(false);
		btn_addhuman.SetActive(false);
		btn_savecharacter.SetActive(false);
		btn_deletecharacter.SetActive(false);
		switch(status)
		{
			case ModeEditorLocal.type_status.cero:
				instructions_text.text = "";
				break;
			case ModeEditorLocal.type_status.nuevamision:
				instructions_text.text = LoadLanguage.gettext("BIENVENIDO AL EDITOR DE Z HUNTER! LO PRIMERO ES CREAR UN ZOMBIE O UN HUMANO");
				btn_addzombie.SetActive(true);
				btn_addhuman.SetActive(true);
				break;
			case ModeEditorLocal.type_status.inicio:
				instructions_text.text = LoadLanguage.gettext("BIENVENIDO AL EDITOR DE Z HUNTER!");
				btn_addzombie.SetActive(true);
				btn_addhuman.SetActive(true);
				break;
			case ModeEditorLocal.type_status.esperandonuevozombie:
				instructions_text.text = LoadLanguage.gettext("SELECCIONA ZOMBIES EXISTENTES O CREA UNOS NUEVOS. CONFIGURA MAS PARAMETROS EN LOS PANELES INFERIORES");
				btn_addzombie.SetActive(true);
				btn_addhuman.SetActive(true);
				break;
			// Placing a new character changes only the hint, chosen by iszombie, and shows no
			// buttons.
			case ModeEditorLocal.type_status.nuevozombie:
				if(iszombie)
				{
					instructions_text.text = LoadLanguage.gettext("INDICA UN PUNTO PARA CREAR AL ZOMBIE");
				}
				else
				{
					instructions_text.text = LoadLanguage.gettext("INDICA UN PUNTO PARA CREAR AL HUMANO");
				}
				
				break;
			case ModeEditorLocal.type_status.puntoinicial:
				instructions_text.text = LoadLanguage.gettext("PUEDES AÑADIR MAS PUNTOS PARA CREAR UN CAMINO. ELIMINA UN PUNTO PULSANDO SOBRE EL");
				btn_savecharacter.SetActive(true);
				btn_deletecharacter.SetActive(true);
				break;
			case ModeEditorLocal.type_status.maximopuntos:
				instructions_text.text = LoadLanguage.gettext("EL CAMINO SOLO PUEDE TENER COMO MAXIMO 5 PUNTOS");
				btn_savecharacter.SetActive(true);
				btn_deletecharacter.SetActive(true);
				break;
			// Both statuses share one hint and show the save and delete buttons.
			case ModeEditorLocal.type_status.otrospuntos:
			case ModeEditorLocal.type_status.zombie_seleccionado:
				instructions_text.text = LoadLanguage.gettext("PULSA GUARDAR CUANDO HAYAS TERMINADO, O CANCELAR PARA NO GUARDAR");
				btn_savecharacter.SetActive(true);
				btn_deletecharacter.SetActive(true);
				break;
			case ModeEditorLocal.type_status.changespeed:
				instructions_text.text = LoadLanguage.gettext("ANDAR: 0.5  ANDAR RAPIDO: 1.0   CORRER: 2.0");
				btn_savecharacter.SetActive(true);
				btn_deletecharacter.SetActive(true);
				break;
			// For a human, the text is not set here. The previous hint stays while the buttons
			// change.
			case ModeEditorLocal.type_status.changestatus:
				if(iszombie)
				{
					instructions_text.text = LoadLanguage.gettext("TIPOS STATUS ZOMBIE: NORMAL, CONVIERTIENDOSE, COMIENDO EN EL SUELO, TUMBADO");
				}
				btn_savecharacter.SetActive(true);
				btn_deletecharacter.SetActive(true);
				break;
			// After saving, the add zombie and add human buttons return, as in the start states.
			case ModeEditorLocal.type_status.guardando_zombie:
				if(iszombie)
				{
					instructions_text.text = LoadLanguage.gettext("ZOMBIE CREADO CORRECTAMENTE. PUEDES SELECCIONARLO EN EL MAPA O EN EL PANEL INFERIOR");
				}
				else
				{
					instructions_text.text = LoadLanguage.gettext("HUMANO CREADO CORRECTAMENTE. PUEDES SELECCIONARLO EN EL MAPA O EN EL PANEL INFERIOR");
				}

				btn_addzombie.SetActive(true);
				btn_addhuman.SetActive(true);
				break;
		}
		// A single Commit after the switch applies whichever text was set. A status with no case
		// here leaves the text unchanged and every button hidden.
		instructions_text.Commit();
	}

}
