// Stand-in for the VPN SDK (io.topvpn.vpn_api): its settings are only kept, init only prints.
using System;
using UnityEngine;

#pragma warning disable CS8981
namespace io.topvpn.vpn_api
{
    public static class api
    {
        public enum DIALOG_TYPE { PEER_ONE_STEP }
        public enum BTN_PEER_TXT { USE_HOLA }
        public enum BTN_NOT_PEER_TXT { NO_THANKS }

        public static int user_selection;
        public static DIALOG_TYPE dialog_type;
        public static BTN_PEER_TXT btn_peer_txt;
        public static BTN_NOT_PEER_TXT btn_not_peer_txt;
        public static string tos_link;
        public static Action<int> selection_listener;

        public static void init(bool value)
        {
            if (!Host.Quiet)
                Console.WriteLine("[vpn] init " + value);
        }
    }
}
