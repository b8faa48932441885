using UnityEngine;
using TMPro;

// in charge of making sure that the player doesn't wander into a different panel when in one
// when the player needs to enter whichever panel shows up after the last panel, call the SetInLobbyPanelActive() function
public class LobbyPanelHandler : MonoBehaviour
{
    public GameObject joinPanelHolder;
    public GameObject gameplayHolder;
    public GameObject lobbyHolder;

    /// <summary>
    /// Called after a valid code is entered, hiding the join panel so the player can't return to it
    /// while connected.
    /// </summary>
    public void SetInLobbyPanelActive()
    {
        joinPanelHolder.SetActive(false);
        gameplayHolder.SetActive(true);
        lobbyHolder.SetActive(true);
    }
}
