/*
 * Spawns shooter prefabs at random positions without end: Start picks the menu loop or the level
 * loop, and each loop waits, instantiates, then starts a new copy of itself rather than looping in
 * place.
 */
using UnityEngine;
using System.Collections;

public class Beta : MonoBehaviour {
	
	public bool isMainMenu;
	public GameObject shooter;
	public GameObject shooter2;
	public GameObject shooter3;
	public GameObject shooter4;
	public int number;
	
	void Start () 
	{ //Spawns random obstacles in the level 
		if(!isMainMenu)
		{ 	
			StartCoroutine(BuildlevelNormal());
		}
		else
		{
			StartCoroutine(MainMenu());
		}
	}
	IEnumerator MainMenu()
	{ //spawns random Shooters on MainMenu screen
		// The integer overload of Random.Range is used, so the wait is a whole 1 to 24 seconds.
		yield return new WaitForSeconds(Random.Range(1,25));
		Instantiate(shooter, new Vector3(Random.Range(-10.0f,10.0f),Random.Range(1.0f,10.0f) , -1.0f), transform.rotation);
		yield return new WaitForSeconds(Random.Range(1,25));
		Instantiate(shooter2, new Vector3(Random.Range(-10.0f,10.0f),Random.Range(1.0f,10.0f) , -1.0f), transform.rotation);
		StartCoroutine(MainMenu());
	}
	IEnumerator BuildlevelNormal()
	{ // spawns random obstacles in normal levels
		yield return new WaitForSeconds(4);
		// The upper bound is exclusive, so number is 1 to 4 and each of the four shooters is
		// equally likely, one spawn every four seconds.
		number = Random.Range(1,5);
		if(number == 1)
		{
			Instantiate(shooter, new Vector3(Random.Range(-7.0f,7.0f),Random.Range(1.0f,8.0f) , 0), transform.rotation);
		}
		else if(number == 2)
		{
			Instantiate(shooter2, new Vector3(Random.Range(-7.0f,7.0f),Random.Range(1.0f,8.0f) , 0.0f), transform.rotation);
		}
		else if(number == 3)
		{
			Instantiate(shooter3, new Vector3(Random.Range(-7.0f,7.0f),Random.Range(1.0f,8.0f) , 0.0f), transform.rotation);
		}
		else if(number == 4)
		{
			Instantiate(shooter4, new Vector3(Random.Range(-7.0f,7.0f),Random.Range(1.0f,8.0f) , 0.0f), transform.rotation);
		}
		StartCoroutine(BuildlevelNormal());
	}
}
