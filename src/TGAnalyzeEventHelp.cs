/*
 * Static wrappers that turn an event id and an optional string dictionary into a TJGsa.Param and
 * pass it to TJGsa's plain event, event begin, event end and level start, finish and fail calls.
 */
using System.Collections.Generic;
using UnityEngine;
using TJ.DevKit;
using UnityEngine.UI;

public class TGAnalyzeEventHelp : MonoBehaviour
{

	public static void AnalyzeEvent(string name, Dictionary<string, string> dict = null ){



		TJGsa.Param para = new TJGsa.Param ();
		para.id =name;

		// With no dictionary, dic is left as the new Param has it and only the id is set.
		if (dict != null) {
			para.dic = dict; 
			}

		TJGsa.Event (para);

	}

	public static void AnalyzeEventBegin(string name, Dictionary<string, string> dict = null)
	{
		TJGsa.Param para = new TJGsa.Param ();
		para.id =name;

		if (dict != null) {
			para.dic = dict; 
		}

		TJGsa.EventBegin (para);

	}

	public static void AnalyzeEventEnd(string name, Dictionary<string, string> dict = null)
	{
		TJGsa.Param para = new TJGsa.Param ();
		para.id =name;

		if (dict != null) {
			para.dic = dict; 
		}

		TJGsa.EventEnd (para);
	
	}

	/// <summary>
	/// LevelStart
	/// </summary>
	public static void AnalyzeLevelStart(string name){

		// Level calls carry only the id; no dictionary is attached.
		TJGsa.LevelStart (new TJGsa.Param(){ id = name });

	}

	/// <summary>
	/// LevelFinish
	/// </summary>
	public static void AnalyzeLevelFinish(string name){

		TJGsa.LevelFinish (new TJGsa.Param(){ id = name });
	}

	/// <summary>
	/// LevelFail
	/// </summary>
	public static void AnalyzeLevelFail(string name){

		TJGsa.LevelFail (new TJGsa.Param(){ id = name });

	}
}
