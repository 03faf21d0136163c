/*
 * Spawns every player at startup and again on respawn, and plays looping background music.
 * createPlayer instantiates the entity prefab and wires its GameEntity, PlayerController and a new
 * Crosshair with the player index. It also builds a separate camera object whose
 * ThirdPersonFollowCamera follows that entity. The camera's viewport is chosen from the index and
 * the total player count, so each player gets a split-screen slice.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager: MonoBehaviour {

	//The prefabs that will be used to instantiate the player and enemies
	GameObject gameEntityPrefab;

	//The place the player and enemies will spawn
	public GameObject spawnLocationObject;

    AudioClip bgMusicAudioClip;

    //A list of game entities, for management and such
    public List<GameEntity> gameEntities = new List<GameEntity>();

    /// <summary>
    /// Player count; LivesUI reads it for its win check, and the viewport layout below depends on
    /// it.
    /// </summary>
    public int gameEntitiesToSpawn = 1;

    public Vector3 SpawnLocationOffset = new Vector3(-5.0f, 0.0f, 5.0f);

    void Awake() {
        bgMusicAudioClip = Resources.Load<AudioClip>("Audio/Death by Teddy Bear");
        
        for (int i = 0; i < gameEntitiesToSpawn; i++)
        {
            createPlayer(i);
        }

        //Add an audio listener to the gameobject this script is attached to
        gameObject.AddComponent<AudioListener>();
        // This is the AudioSource that LivesUI later finds on this object and stops when a player
        // wins.
        AudioSource audioSource = gameObject.AddComponent <AudioSource>();
        //Set the BG Music audio clip to loop
        audioSource.loop = true;
        audioSource.clip = bgMusicAudioClip;
        audioSource.Play();
    }

    void Update()
    {
    }

    public void createPlayer(int i)
    {
        // Spawn points step along the offset by index; for example, index 2 starts 10 units along
        // -x and 10 along +z from the spawn object.
        Vector3 spawnLocation = spawnLocationObject.transform.position + SpawnLocationOffset * i;
        GameObject gameEntityInstance = Instantiate(Resources.Load("Prefabs/GameEntityPrefab")) as GameObject;

        gameEntityInstance.transform.position = spawnLocation;


        GameEntity gameEntityScript = gameEntityInstance.GetComponent<GameEntity>();
        // Instantiate does not run Start yet, so the index, manager, camera and AudioSource set
        // here are in place when the entity's Start methods read them.
        gameEntityScript.myIndex = i;
        gameEntityScript.GameManagerScript = this;

        GameObject cameraGameObject = new GameObject();
        Camera cameraComponent = cameraGameObject.AddComponent<Camera>();
        cameraGameObject.name = "Camera" + i;
        ThirdPersonFollowCamera thirdPersonFollowCameraComponent = cameraGameObject.AddComponent<ThirdPersonFollowCamera>();
        thirdPersonFollowCameraComponent.myIndex = i;
        thirdPersonFollowCameraComponent.gameManager = this;
        thirdPersonFollowCameraComponent.myGameEntity = gameEntityScript;

        gameEntityScript.cameraGameObject = cameraGameObject;

        PlayerController playerControllerScript = gameEntityInstance.GetComponent<PlayerController>();
        playerControllerScript.myIndex = i;

        AudioSource audioSource = gameEntityInstance.AddComponent<AudioSource>();

        Crosshair crosshair = gameEntityScript.gameObject.AddComponent<Crosshair>();
        crosshair.myCamera = cameraComponent;
        crosshair.myIndex = i;

        // Gravity stays off until PlayerController's StartHook turns it on at the first hook
        // attempt.
        gameEntityInstance.GetComponent<Rigidbody>().useGravity = false;

        // Two players get stacked full-width halves. Three or four players get quarters: index 0
        // top-left, 1 bottom-left, 2 bottom-right, 3 top-right.
        float height = 1.0f;
        float width = 1.0f;

        float rectx = 0.0f;
        float recty = 0.0f;

        if (gameEntitiesToSpawn > 1)
        {
            height = 0.5f;
        }

        if (gameEntitiesToSpawn > 2)
        {
            width = 0.5f;
        }

        if (i > 1)
        {
            rectx = 0.5f;
        }

        if (i == 0)
        {
            recty = 0.5f;
        }
        else if (i == 1)
        {
            recty = 0.0f;
        }
        else if (i == 2)
        {
            recty = 0.0f;
        }
        else if (i == 3)
        {
            recty = 0.5f;
        }

        Debug.Log("x: " + rectx + " y: " + recty + " width: " + width + " height: " + height);
        // Example: with two players, index 0 gets (0, 0.5, 1, 0.5); with four, index 2 gets (0.5,
        // 0, 0.5, 0.5).
        cameraComponent.rect = new Rect(rectx, recty, width, height);
        // Appends on every call, respawns included.
        gameEntities.Add(gameEntityScript);
    }
}
