using System.Collections.Generic;

// counts the Photon messages that this client sends, a kind at a time
public static class PhotonDebugger
{
    public static Dictionary<string, int> numberOfMessages = new Dictionary<string, int>();

    public static void IncrementNumberOfMessages(string kind)
    {
        numberOfMessages.TryGetValue(kind, out int count);
        numberOfMessages[kind] = count + 1;
    }
}
