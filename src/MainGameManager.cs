/*
 * Keeps the GameData singleton and its pet from Awake, so GameData.Awake must run first; also
 * holds an initialization flag.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

using Random = UnityEngine.Random;

public class MainGameManager : MonoBehaviour
{
	[HideInInspector]
	public GameData gameData;

	[HideInInspector]
	public Pet pet;


	public bool isInitialize;


	private void Awake()
	{

		gameData = GameData.instance;

		pet = gameData.pet;

	}



	public void QuitGame()
	{
		Application.Quit();
	}

}
