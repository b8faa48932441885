using System.Collections;
using UnityEngine;
using Photon.Pun;

// in charge of the countdown in the lobby: when the match start time comes, the launcher starts the match
public class LobbyUI : MonoBehaviour
{
    public Launcher launcher;
    public bool cancelCountdown;

    public IEnumerator CountdownToStart()
    {
        cancelCountdown = false;
        while (PhotonNetwork.Time < launcher.GetMatchStartTime())
        {
            yield return null;
        }
        // A cancel meanwhile, or the start time put back to -1, means no match starts.
        if (!cancelCountdown && launcher.GetMatchStartTime() != -1)
        {
            launcher.StartMatch();
        }
    }
}
