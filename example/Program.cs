// The start: does the engine's part, building the Lobby scene's objects and running frames.
using System;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using Photon.Pun;
using TMPro;

public static class Program
{
    public static Launcher BuildLobby()
    {
        // The scene loads first because in the stub LoadScene drops every live object; anything
        // made before this line would be lost.
        SceneManager.LoadScene("Lobby");
        GameObject lobby = new GameObject("Lobby");
        // GameGenerator's photonView looks up this PhotonView on the same object, and the stub's
        // RPC reaches only behaviours on that object.
        lobby.AddComponent<PhotonView>();
        LobbyPanelHandler handler = lobby.AddComponent<LobbyPanelHandler>();
        handler.joinPanelHolder = new GameObject("Join Panel");
        handler.gameplayHolder = new GameObject("Gameplay");
        // Both holders start hidden; the tests expect joining to show them and hide the join
        // panel.
        handler.gameplayHolder.SetActive(false);
        handler.lobbyHolder = new GameObject("Lobby Panel");
        handler.lobbyHolder.SetActive(false);

        Launcher launcher = lobby.AddComponent<Launcher>();
        launcher.handler = handler;
        launcher.lobbyUI = lobby.AddComponent<LobbyUI>();
        // CountdownToStart reads the start time from the launcher and calls StartMatch on it, so
        // it needs this back reference.
        launcher.lobbyUI.launcher = launcher;
        launcher.gameGenerator = lobby.AddComponent<GameGenerator>();
        launcher.classIDField = new GameObject("Class ID").AddComponent<TMP_InputField>();
        launcher.joinErrorMessage = new GameObject("Join Error").AddComponent<TMP_Text>();
        launcher.joinErrorMessage.gameObject.SetActive(false);
        return launcher;
    }

    public static void Main(string[] args)
    {
        Launcher launcher = BuildLobby();
        // One frame first gives each behaviour its Awake and Start before the code is submitted.
        PlayerLoop.RunFrame();
        launcher.classIDField.text = args.Length > 0 ? args[0] : "";
        launcher.Submit();
        // Submit returns nothing, so a refused join shows only as the error message being active.
        if (launcher.joinErrorMessage.gameObject.activeSelf)
        {
            Console.WriteLine("Join refused: a class code has at least 7 characters.");
            return;
        }

        // Stands for the room's RPC that starts the countdown.
        launcher.SetMatchStartTime((float)PhotonNetwork.Time + 3);
        // PhotonNetwork.Time is a real clock here, so the loop sleeps between frames; a start 3
        // seconds ahead takes about 30 rounds of 100 ms.
        while (SceneManager.GetActiveScene().name != "GameIsland")
        {
            Thread.Sleep(100);
            PlayerLoop.RunFrame();
        }
        Console.WriteLine("Scene " + SceneManager.GetActiveScene().name + " loaded, seed " + launcher.gameGenerator.seed);
    }
}
