/*
 * Saves and reads one completed flag per tutorial with ES2, using one save file per tutorial name
 * under the default data path; each field's name is appended after the path's ?tag= marker.
 */
using UnityEngine;

public class CompletedTutorial
{
	public static bool isFileExist( TutorialFileList tutoDepth )
	{
		string tutorialName = tutoDepth.ToString();
		string resFilePath = string.Format("{0}/Resources/Tutorial/SaveData/{1}.bytes?tag=", Global.defaultDataPath, tutorialName);
		return ES2.Exists(resFilePath);
	}
	
	public CompletedTutorialData LoadFile( string tutorialName )
	{
		CompletedTutorialData completedData;
		
		string resFilePath = string.Format("{0}/Resources/Tutorial/SaveData/{1}.bytes?tag=", Global.defaultDataPath, tutorialName);
				
		// isClear is the only value read back, matching the single tag that SaveFile writes.
		completedData.isClear = ES2.Load<bool>(resFilePath + CompletedTutoDataName.isClear.ToString());
		
		return completedData;
	}
	
	public void SaveFile(string tutorialName, CompletedTutorialData completedData)
	{
		string resFilePath = string.Format("{0}/Resources/Tutorial/SaveData/{1}.bytes?tag=", Global.defaultDataPath, tutorialName);
		
		ES2.Save<bool>(completedData.isClear, resFilePath + CompletedTutoDataName.isClear.ToString());
	}
}
