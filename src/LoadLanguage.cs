using UnityEngine;
using System.Collections.Generic;

// UI texts. Each language is a text asset Resources/language_xx (xx = its code) with one
// "KEY=text" a line; the key is everything before the first '='. A key missing in the language
// falls back to English, and a key missing everywhere comes back as itself.
public static class LoadLanguage {

	public static string language = "en";
	static Dictionary<string, string> textos;
	static Dictionary<string, string> textos_en;

	/// <summary>
	/// The language saved by change_language_to, else the device language; one without a file
	/// becomes English.
	/// </summary>
	public static void check_language(){
		string saved = SaveLoadData.loadString("language", string.Empty);
		set_language(saved != string.Empty ? saved : device_language());
	}

	public static void change_language_to(string code){
		set_language(code);
		SaveLoadData.saveString("language", language, true);
	}

	public static string gettext(string key){
		if(textos == null){
			check_language();
		}
		string texto;
		if(textos.TryGetValue(key, out texto) || textos_en.TryGetValue(key, out texto)){
			return texto;
		}
		return key;
	}

	static void set_language(string code){
		if(textos_en == null){
			textos_en = read_file("en") ?? new Dictionary<string, string>();
		}
		textos = read_file(code);
		language = code;
		if(textos == null){
			textos = textos_en;
			language = "en";
		}
	}

	static Dictionary<string, string> read_file(string code){
		TextAsset file = Resources.Load("language_" + code) as TextAsset;
		if(file == null){
			return null;
		}
		Dictionary<string, string> lista = new Dictionary<string, string>();
		foreach(string line in file.text.Split('\n')){
			string linea = line.TrimEnd('\r');
			int igual = linea.IndexOf('=');
			if(igual > 0){
				lista[linea.Substring(0, igual)] = linea.Substring(igual + 1);
			}
		}
		return lista;
	}

	static string device_language(){
		switch(Application.systemLanguage){
			case SystemLanguage.Spanish: return "es";
			case SystemLanguage.French: return "fr";
			case SystemLanguage.Italian: return "it";
			case SystemLanguage.German: return "de";
			case SystemLanguage.Russian: return "ru";
			default: return "en";
		}
	}
}
