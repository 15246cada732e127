// PUN classic replacement: Photon.MonoBehaviour, Photon.PunBehaviour, SceneManagerHelper and the namespace ExitGames.UtilityScripts that LaunchManager.cs imports.
using UnityEngine.SceneManagement;

namespace Photon
{
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
        private PhotonView view;
        public PhotonView photonView => view != null ? view : view = GetComponent<PhotonView>();
    }

    /// <summary>PUN's callbacks as overridable methods; PhotonNetwork calls them by name.</summary>
    public class PunBehaviour : MonoBehaviour
    {
        /// <summary>
        /// Only these callbacks are declared here. PUN's PunBehaviour also declares others, such as
        /// OnPhotonCreateRoomFailed and OnReceivedRoomListUpdate.
        /// </summary>
        public virtual void OnConnectedToMaster() { }
        public virtual void OnJoinedLobby() { }
        public virtual void OnLeftLobby() { }
        public virtual void OnCreatedRoom() { }
        public virtual void OnJoinedRoom() { }
        public virtual void OnLeftRoom() { }
        public virtual void OnPhotonJoinRoomFailed(object[] codeAndMsg) { }
        public virtual void OnPhotonRandomJoinFailed(object[] codeAndMsg) { }
        public virtual void OnPhotonPlayerConnected(PhotonPlayer newPlayer) { }
        public virtual void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer) { }
        public virtual void OnMasterClientSwitched(PhotonPlayer newMasterClient) { }
        public virtual void OnDisconnectedFromPhoton() { }
    }
}

namespace ExitGames.UtilityScripts { }

public static class SceneManagerHelper
{
    public static string ActiveSceneName => SceneManager.GetActiveScene().name;
}
