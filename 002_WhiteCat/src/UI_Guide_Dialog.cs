/*
 * Holds the name and content labels of one conversation panel.
 */
using UnityEngine;

public class UI_Guide_Dialog : MonoBehaviour
{
    public UILabel Name, Content;

    public UI_Guide_Dialog()
    {
       
    }
	
	private void Start()
	{
	
	}

	private void Update()
	{
		
	}
}
