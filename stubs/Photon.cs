// Stand-in for Photon PUN and the Photon Cloud: runs in this process, with no other players online,
// and calls the callbacks at once. Only what the project's scripts, the start and the tests call.
using System;
using System.Diagnostics;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Photon.Realtime;

namespace Photon.Pun
{
    public static class PhotonNetwork
    {
        static readonly Stopwatch clock = Stopwatch.StartNew();
        public static bool AutomaticallySyncScene;
        public static bool IsConnected { get; private set; }
        public static bool IsMasterClient { get; private set; }
        public static string CloudRegion { get; private set; }
        public static int SendRate = 30;
        public static double Time => clock.Elapsed.TotalSeconds;

        static void Callback(Action<MonoBehaviourPunCallbacks> call) =>
            Array.ForEach(UnityEngine.Object.FindObjectsOfType<MonoBehaviourPunCallbacks>(), call);

        public static void ConnectUsingSettings()
        {
            CloudRegion = ((ServerSettings)Resources.Load("PhotonServerSettings", typeof(ServerSettings))).AppSettings.FixedRegion;
            IsConnected = true;
            Callback(target => target.OnConnectedToMaster());
        }

        // No one else is online, so there is never a room to join.
        public static void JoinRandomRoom() => Callback(target => target.OnJoinRandomFailed(32760, "No match found"));

        public static void CreateRoom(string roomName, RoomOptions roomOptions, object typedLobby)
        {
            IsMasterClient = true;
            Callback(target => target.OnJoinedRoom());
        }

        public static void Disconnect()
        {
            IsConnected = IsMasterClient = false;
            Callback(target => target.OnDisconnected(DisconnectCause.DisconnectByClientLogic));
        }

        public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group) =>
            new GameObject(prefabName) { transform = { position = position } };

        public static void LoadLevel(string levelName) => SceneManager.LoadScene(levelName);
    }

    public class MonoBehaviourPun : MonoBehaviour
    {
        public PhotonView photonView => GetComponent<PhotonView>();
    }

    public class MonoBehaviourPunCallbacks : MonoBehaviourPun
    {
        public virtual void OnConnectedToMaster() { }
        public virtual void OnDisconnected(DisconnectCause cause) { }
        public virtual void OnJoinRandomFailed(short returnCode, string message) { }
        public virtual void OnJoinedRoom() { }
    }

    public class PhotonView : Component
    {
        // Runs the method of that name on this object's behaviours, on this client; others reach no one here.
        public void RPC(string methodName, RpcTarget target, params object[] parameters)
        {
            if (target == RpcTarget.AllBuffered)
                foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>()) behaviour.Call(methodName, parameters);
        }
    }

    public class PunRPC : Attribute { }

    public enum RpcTarget { AllBuffered, OthersBuffered }
}

namespace Photon.Realtime
{
    public class AppSettings
    {
        public string AppVersion;
        public string FixedRegion;
    }

    public class ServerSettings : ScriptableObject { public AppSettings AppSettings = new AppSettings(); }

    public class RoomOptions { public byte MaxPlayers; }

    public enum DisconnectCause { DisconnectByClientLogic }
}
