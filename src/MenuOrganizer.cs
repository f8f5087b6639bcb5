/*
 * On wake, keeps this object active only when the saved score grade is 1 or more, otherwise
 * deactivates it.
 */
using System;
using UnityEngine;
[Serializable]
public class MenuOrganizer : MonoBehaviour
{

	public JetpackXmlManager JetpackXmlManager;

    public MenuOrganizer ()
    {
    }

    public virtual void Awake()
    {
        if(this.JetpackXmlManager.JetpackDB.Score.Grade >= 1)
				this.gameObject.SetActive(true);
			else
				this.gameObject.SetActive(false);
    }
}
