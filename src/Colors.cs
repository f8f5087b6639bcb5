/*
 * Holds one selectable colour: two material colours, its button, the grade that unlocks it, and
 * hidden UI references found at start.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
[System.Serializable]
public class Colors
{
		public Color MainColor;
		public Color SecondaryColor;
		public Button ColorButtons;
		[HideInInspector]
		public TMP_Text GradeMessage;
		[HideInInspector]
		public GameObject SelectText;
		[HideInInspector]
		public GameObject GradeScarf;
		public int RequiredGrade;
}
