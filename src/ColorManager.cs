/*
 * Drives the colour selection screen. At start it finds each entry's child UI objects, locks or
 * unlocks each button against the stored grade, and reapplies the saved colour index. Choosing a
 * colour writes both colours into the shared materials and saves the index in PlayerPrefs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
[System.Serializable]
public class ColorManager : MonoBehaviour
{
		public JetpackXmlManager JetpackXmlManager;
		public Material MainMat;
		public Material SecondaryMat;
		public List<Colors> Colors;
		public ColorManager()
		{
				Colors = new List<Colors>();
		}
		
	public virtual     void Start()
	{
		int i = 0;
		while ( i < Colors.Count )
		{
			// The children must be named exactly as shown; Find returns null otherwise, the access
			// throws, and the rest of Start never runs.
			Colors[i].GradeScarf = Colors[i].ColorButtons.gameObject.transform.Find( "GradeScarf" ).gameObject;
			Colors[i].SelectText = Colors[i].ColorButtons.gameObject.transform.Find( "Select" ).gameObject;
			Colors[i].GradeMessage = Colors[i].GradeScarf.transform.Find( "GradeMessage" ).gameObject.GetComponent<TMP_Text>();
			++i;
		}
		CheckGrade();
		// GetInt returns 0 when nothing is saved, so a first run applies the first colour.
		ChangeColor( PlayerPrefs.GetInt( "SavedColor" ) );
	}

	public virtual     void CheckGrade()
	{
		int i = 0;
		while ( i < Colors.Count )
		{
			// An equal grade unlocks: grade 3 opens a colour requiring 3, and a locked one shows
			// the needed grade.
			if  ( JetpackXmlManager.JetpackDB.Score.Grade >= Colors[i].RequiredGrade )
			{
				Colors[i].ColorButtons.interactable = true;
				Colors[i].GradeScarf.SetActive( false );
				Colors[i].SelectText.SetActive( true );
			}
			else
			{
				Colors[i].ColorButtons.interactable = false;
				Colors[i].GradeScarf.SetActive( true );
				Colors[i].SelectText.SetActive( false );
				Colors[i].GradeMessage.text = Colors[i].RequiredGrade.ToString();
			}
			++i;
		}
	}

	public virtual     void ChangeColor( int Index )
	{
		MainMat.color = Colors[Index].MainColor;
		SecondaryMat.color = Colors[Index].SecondaryColor;
		PlayerPrefs.SetInt( "SavedColor", Index );
	}
}
