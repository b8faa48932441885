/*
 * Moves a client from class-code entry through Photon connection and matchmaking into a room, then
 * spawns its player. Submit stores the upper-cased code as the Photon app version and calls
 * Connect. Connect either joins a random room at once or connects first and joins from
 * OnConnectedToMaster, and a failed join creates a new room. The match start time is shared
 * through a buffered RPC, and only the master client loads the game scene and sends the world
 * seed.
 */
using System.Collections.Generic;
using UnityEngine;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine.SceneManagement;
using TMPro;

public class Launcher : MonoBehaviourPunCallbacks
{
    public enum CloudRegion
    {
        USEast,
        USWest,
        Europe,
        CanadaEast
    }
    public CloudRegion cloudRegion;

    string _gameVersion = "1";
    public GameObject testPlayer;
    public bool testPlay = false;
    public int maxPlayersPerRoom = 9;
    public TMP_InputField classIDField;
    public TMP_Text joinErrorMessage;
    public LobbyPanelHandler handler;
    public LobbyUI lobbyUI;
    public float matchStartTime = -1;
    public GameGenerator gameGenerator;
    public Dictionary<CloudRegion, string> cloudRegionTokens = new Dictionary<CloudRegion, string>{
        {CloudRegion.USEast, "us"},
        {CloudRegion.USWest, "usw"},
        {CloudRegion.Europe, "eu"},
        {CloudRegion.CanadaEast, "cae"}
        };

    private void Awake()
    {

        PhotonNetwork.AutomaticallySyncScene = true;
        LootRandomizer.chestIndex = 0;
        string selectedRegionToken = "us";

        // TryGetValue overwrites the "us" default through out, and since every CloudRegion value
        // has an entry, the lookup succeeds for any region set on the component.
        if (cloudRegionTokens.TryGetValue(cloudRegion, out selectedRegionToken))
        {
            ServerSettings serverSettings = (ServerSettings) Resources.Load("PhotonServerSettings", typeof(ServerSettings));
            // The change is made on the loaded settings asset, so the later ConnectUsingSettings
            // call uses this fixed region.
            serverSettings.AppSettings.FixedRegion = selectedRegionToken;
        }
    }
    public void Connect()
    {

        // we check if we are connected or not, we join if we are , else we initiate the connection to the server.
        if (PhotonNetwork.IsConnected)
        {
            PhotonNetwork.JoinRandomRoom();
        }
        else
        {
            ServerSettings serverSettings = (ServerSettings) Resources.Load("PhotonServerSettings", typeof(ServerSettings));
            serverSettings.AppSettings.AppVersion = _gameVersion;
            PhotonNetwork.ConnectUsingSettings();
        }
    }

    public override void OnConnectedToMaster()
    {
        Debug.Log("OnConnectedToMaster() was called by PUN");
        PhotonNetwork.JoinRandomRoom();
    }


    public override void OnDisconnected(DisconnectCause cause)
    {
        Debug.LogWarningFormat("OnDisconnected() was called by PUN with reason {0}", cause);
        ErrorLogger.WriteToLog("OnDisconnected() was called by PUN with reason " + cause);
    }


    public override void OnJoinRandomFailed(short returnCode, string message)
    {
        Debug.Log("OnJoinRandomFailed() was called by PUN. No random room available, so we create one.\nCalling: PhotonNetwork.CreateRoom");
        ErrorLogger.WriteToLog("OnJoinRandomFailed() was called by PUN. No random room available, so we create one.\nCalling: PhotonNetwork.CreateRoom");
        RoomOptions options = new RoomOptions();

        // The count is cast to byte, so it must stay within 0 to 255; the default of 9 fits.
        options.MaxPlayers = (byte) maxPlayersPerRoom;

        // A null name lets the server assign one, and the creating client becomes the new room's
        // master client.
        PhotonNetwork.CreateRoom(null, options, null);
    }

    public override void OnJoinedRoom() { 
        Debug.Log("Region: " + PhotonNetwork.CloudRegion);
        Debug.Log("OnJoinedRoom() called by PUN. Now this client is in a room.");

        // Check if this is a test play.  If so, instantiate the Test Player prefab.
        if (testPlay && testPlayer != null)
        {
            // The test prefab is spawned with plain Instantiate, so it exists only on this client,
            // and no seed is sent.
            Instantiate(testPlayer, new Vector3(0, 200, 0), Quaternion.identity);
        }
        else
        {
            if(PhotonNetwork.IsMasterClient) {
                // Only the master client generates and sends the seed, so one value is produced
                // per room.
                gameGenerator.SendRandomSeed(gameGenerator.GenerateSeed());
            }
            PhotonNetwork.Instantiate("player", new Vector3(0, 200, 0), Quaternion.identity, 0);
            // Sets PUN to send 7 network updates per second.
            PhotonNetwork.SendRate = 7;
        }
    }

    public void Submit()
    {
        _gameVersion = classIDField.text.ToUpper();
        print(_gameVersion);
        // Codes shorter than seven characters show the error and stop. For example, "abc123" is
        // rejected, while "abc1234" is accepted as "ABC1234".
        if (_gameVersion.Length < 7)
        {
            joinErrorMessage.gameObject.SetActive(true);
            return;
        }
        joinErrorMessage.gameObject.SetActive(false);

        ServerSettings serverSettings = (ServerSettings) Resources.Load("PhotonServerSettings", typeof(ServerSettings));
        serverSettings.AppSettings.AppVersion = _gameVersion;
        Connect();
        handler.SetInLobbyPanelActive();
    }


    // fetch the match start time from the lobby
    public float GetMatchStartTime()
    {
        return matchStartTime;
    }

    // start the match by loading the game scene
    // only the master client can load the next scene.  The scene is auto sync'ed by Photon
    public void StartMatch()
    {
        if (PhotonNetwork.IsMasterClient)
        {
            PhotonNetwork.LoadLevel("GameIsland");
        }
    }

    public void ResetMatchStartTime()
    {
        matchStartTime = -1;
        PhotonDebugger.IncrementNumberOfMessages("match start time");
        // OthersBuffered stores the call on the server, so players who join later also receive -1
        // and cancel their countdown.
        photonView.RPC("SetMatchStartTime", RpcTarget.OthersBuffered, -1f);
    }

    // sets the match start time for each client
    [PunRPC]
    public void SetMatchStartTime(float startTime)
    {
        LootRandomizer.chestIndex = 0;
        matchStartTime = startTime;

        // -1 marks that no start is scheduled, so any running lobby countdown is cancelled.
        if (startTime == -1)
        {
            lobbyUI.cancelCountdown = true;
        }
        else
        {
            // The countdown runs only while the start is still ahead on Photon's shared clock.
            // With startTime 105 and PhotonNetwork.Time 100 it starts; at 110 it does not.
            if (PhotonNetwork.Time < startTime)
            {
                StartCoroutine(lobbyUI.CountdownToStart());
            }
        }
    }


}
