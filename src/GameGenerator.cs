using UnityEngine;
using Photon.Pun;

// makes the seed of the game, so that every client builds the same game from it
public class GameGenerator : MonoBehaviourPun
{
    public int seed;

    public int GenerateSeed()
    {
        return Random.Range(int.MinValue, int.MaxValue);
    }

    // Buffered, so players who join later get the seed as well.
    public void SendRandomSeed(int seed)
    {
        photonView.RPC("SetRandomSeed", RpcTarget.AllBuffered, seed);
    }

    [PunRPC]
    public void SetRandomSeed(int seed)
    {
        this.seed = seed;
        Random.InitState(seed);
    }
}
