/*
 * Collects every distinct character in the language and note text resources for five languages and
 * saves them, in first-seen order, as one string to a text file. Start loads all resources first,
 * then writes the accumulated string once.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

public class CreateAlfabeto2TXT : MonoBehaviour {
	
	/// <summary>
	/// Distinct characters seen so far, each as a one-character string; alfabeto holds the same
	/// characters concatenated.
	/// </summary>
	List<string> characters_final;
	string alfabeto=string.Empty;
	
	string alfabeto_filename="alfabeto.txt";
	string filepath = string.Empty;

	// Use this for initialization
	void Start () {
	
		characters_final = new List<string>();
		
		// Load order decides character order: Spanish resources contribute first, and later
		// languages only add characters not already seen.
		loadLanguages("es");
		loadLanguages("en");
		loadLanguages("fr");
		loadLanguages("it");
		loadLanguages("de");
		
		guardarAlfabeto();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void loadLanguages(string language)
	{
		loadcharacters("language_"+language);
		
		loadcharacters("notes/note1_"+language);
		loadcharacters("notes/note2_"+language);
		loadcharacters("notes/note3_"+language);
		loadcharacters("notes/note4_"+language);
		loadcharacters("notes/note5_"+language);
		loadcharacters("notes/note6_"+language);
		loadcharacters("notes/note7_"+language);
		loadcharacters("notes/note8_"+language);
		loadcharacters("notes/note9_"+language);
		loadcharacters("notes/note10_"+language);
		loadcharacters("notes/note11_"+language);
		loadcharacters("notes/note12_"+language);
		
	}
	
	
	void loadcharacters(string fullname)
	{
		TextAsset tAsset = new TextAsset();
		
		tAsset = (TextAsset)Resources.Load(fullname, typeof(TextAsset));
		
		System.IO.Stream s = new MemoryStream(tAsset.bytes);
		StreamReader read = new StreamReader(s);
		using(StreamReader reader = new StreamReader(s))
		{
			
			string content = null;
			content = reader.ReadToEnd();
			// For example, content "abca" adds a, b and c once each; chars are UTF-16 units, not
			// whole code points.
			foreach(char c in content.ToCharArray())
			{
				string newletter = c.ToString();
		        if (!characters_final.Contains(newletter))
				{
		            characters_final.Add(newletter);
					alfabeto+=""+newletter;					
		        }
			}
			
			Debug.Log("alfabeto:"+alfabeto);
	    }
		
		
		read.Close();
	
	}
	
	void checkpath()
	{
		// Mobile players save under persistent data; all other platforms use a DataPlayer folder
		// beside the data folder.
		if(Application.platform == RuntimePlatform.Android || Application.platform ==RuntimePlatform.IPhonePlayer)
        {	
			filepath = Application.persistentDataPath +"/";	     
		}
		else if(Application.platform == RuntimePlatform.WindowsPlayer)
        {			
			filepath = Application.dataPath +"/../DataPlayer/";	        
		}
		else//editor
        {	
			filepath = Application.dataPath +"/../DataPlayer/";	
		}
	}
	
	void guardarAlfabeto()
	{
		checkpath();
		string my_filepath = filepath +alfabeto_filename;
		// Overwrites any existing file; writing throws if the target folder does not exist.
		StreamWriter SaveFile = new StreamWriter(my_filepath);
        SaveFile.Write(alfabeto);
        SaveFile.Close();
		
	}
}
