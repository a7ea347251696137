/*
 * Server-choice window anchored to the right edge. SubDraw stacks one toggle button per ServerSel,
 * each 180x50, starting at (20, 20) and 50 px lower per row. All toggles share one selected index
 * passed by reference. A clicked toggle stores its index, the others clear their flag, and the
 * selected row is tinted gray. After each pass the index is copied to Managers.nServerSelect.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIServer : UIWindow
{
    /// <summary>
    /// Starts at 0, so a server whose index is 0 shows as chosen before any click.
    /// </summary>
    private int nServerSelect = 0;//default

    public List<ServerSel> serverSel = new List<ServerSel>();

    public class ServerSel
    {
        public int serverIdx;
        public string serverName;
        public bool bSelect;

        public ServerSel(int serverIdx, bool bSelect, string serverName)
        {
            this.serverName = serverName;
            this.serverIdx = serverIdx;
            this.bSelect = bSelect;
        }
        /// <summary>
        /// GUI.Toggle returns true whenever this row's index matches the shared one, so a selected
        /// row keeps reclaiming the selection each pass, and a click on another row moves it there.
        /// </summary>
        public void Draw(Rect rc, ref int nServerSelect)
        {
            if (GUI.Toggle(rc, nServerSelect == serverIdx, serverName, GUI.skin.button))
            {
                bSelect = true;
                nServerSelect = serverIdx;
            }
            if (nServerSelect != serverIdx)
                bSelect = false;
        }
    }

    public UIServer(int id)
    {
        this.active = false;
        this.fade = Fade.None;
        this.id = id;
        this.oriRc = new Rect(1060, 0, 220, 290);
        this.anchor = WindowAnchor.Right;
        Rerect();
    }

    public override void Rerect() {
        base.Rerect();

    }

    public override void SubDraw(int id)
    {
        GUI.skin.font = UICommon.fontBig;
        Rect rc = new Rect(20, 20, 180, 50);
        foreach (ServerSel ss in serverSel)
        {
            if (ss.bSelect)
            {
                Color color = GUI.color;
                GUI.color = Color.gray;
                ss.Draw(rc, ref nServerSelect);
                GUI.color = color;
            }
            else
                ss.Draw(rc, ref nServerSelect);
            rc.y += rc.height;
        }

		Managers.nServerSelect = nServerSelect;
    }
}
