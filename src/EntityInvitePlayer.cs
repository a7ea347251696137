/*
 * Builds a character that appears through an invite from invite packet data. It copies the
 * packet's cosmetics, invite number, animation repeats and account name before the base build. It
 * then adds click effects in GameHouse and a selection effect everywhere.
 */
using UnityEngine;

public class EntityInvitePlayer : EntityMyself
{
    public InvitePlayer invitePlayer;
    public int cap = 0;
    public int glasses =0;

    public EntityInvitePlayer()
    {
    }

    // 초대한 캐릭터를 빌드
    public new bool InviteCharBuild(InviteDaughterFeature pck)
    {
        cap =  pck.cap;
        glasses = pck.glasses;

        m_nInviteNum = pck.byInviteNum;

        AddAniRepeat(pck.byAniRepeat1);
        AddAniRepeat(pck.byAniRepeat2);
        AddAniRepeat(pck.byAniRepeat3);
        AddAniRepeat(pck.byAniRepeat4);
        AddAniRepeat(pck.byAniRepeat5);

        m_strAccount = pck.strAccount;

        mLoadState = PlayerLoadState.StartLoad;

        base.InviteCharBuild(pck);

		m_fSpeed = 5;
		// No extra setup happens in GameRoom; in GameHouse, the house camera and a right-click
		// effect are attached to entityGO.
		if (Managers.Procedure.CurrentStateType == typeof(GameRoom))
        {
        }
        else if (Managers.Procedure.CurrentStateType == typeof(GameHouse))
        {
            commonCamera = GameHouse.Inst.GetCamera();
            mouseFx = entityGO.GetComponent<MouseRClickFx>();
            if (mouseFx == null)
            {
                 mouseFx = entityGO.AddComponent<MouseRClickFx>();
            }
            mouseFx.ClickFxoffset = new Vector3(0, 0.15f, 0);
            mouseFx.MoveFxoffset = new Vector3(0,0.3f, 0);
        }

        // The selection effect component is added only once, but LoadSelectFx runs on every build.
        if (selectUserFx == null)
        {
            selectUserFx = entityGO.AddComponent<SelectUserFx>();
        }
        selectUserFx.LoadSelectFx(false,false);

		return true;
    }

    public override void Tick()
    {
        base.Tick();
    }

    public override void MoveTick()
    {
        base.MoveTick();
    }
}
