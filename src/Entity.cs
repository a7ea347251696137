/*
 * Base class for a character in the world: it holds position, yaw and size state, exposes empty
 * virtual hooks for building, ticking, animation and equipment, and manages the visual extras
 * attached to its GameObject. Entity is not a MonoBehaviour, so some owner must call Update and
 * FixedUpdate. Update runs Tick and then rewrites the rim each frame from the halo option, while
 * FixedUpdate runs MoveTick. Focus, shadow and name label all work on the renderers and children
 * of entityGO, so that object must exist before they do anything, and Dispose destroys it together
 * with the shadow.
 */
using System;
using UnityEngine;

public class Entity : IDisposable
{
    /// <summary>
    /// SetChat resets fChatDelay to this value, and Update subtracts frame time from it while it is
    /// positive.
    /// </summary>
    private const float fChatDelayMax = 3f; //  3초 넘어가면 말풍선을 삭제한다.
    /// <summary>
    /// Overall bubble width limit; SetChat subtracts the style's horizontal padding from it to get
    /// the text width limit.
    /// </summary>
    private const float fChatWidthMax = 250f;
    public bool m_bRun; //  달리는지 유무
    public Vector3 m_vPos; //  위치
    public Vector3 m_vTargetPos; // 타겟의 위치
    public int m_dwSocketID; //  소켓아이디
    public int m_dwNpcTblID; //  테이블아이디
    public int m_dwPosTblID; //  디비 아이디
    public int m_ucid; //  캐릭터 아이디
    public Vector3 m_vRot; //  방향 회전 주인공 몬스터
    public float m_fSpeed; //  속도 주인공 몬스터
    /// <summary>
    /// Current yaw in radians. RotateToYaw either sets it outright or shifts it by one Constant.PI2
    /// so that it lies on the near side of m_fYawToReach.
    /// </summary>
    public float m_fYaw2D;
    /// <summary>
    /// Target yaw, kept by RotateToYaw in the range 0 to Constant.PI2.
    /// </summary>
    public float m_fYawToReach;
    public byte m_byType; //  0 몬스터, 1 다른유저, 2 자신, 3 npc
    public string m_strName = string.Empty; // 이름
    public string m_strModelName = string.Empty; // 모델이름
    public float m_fRadius = 0.4f; //  반지름 주인공 몬스터
    public float m_fRunSpeed = 5f; // 달리는 속도
    public float m_fHeight = 2f; // 키
    public GameObject entityGO; // 이 주인공의 프리팹이 붙질 게임오브젝트 포인터
    public Rigidbody target;
    public bool IsShapeLoad = false;
    public float m_fAttOffset;

    public EntityFSM m_OwnerFSM;

    public CapsuleCollider m_Collider;  //몬스터가 플레이어의 근처에서 생성될 때 겹쳐서 생성되는 문제 때문에
    public bool m_bEntityInAdded = false;
    /// <summary>
    /// 몬스터 한테 사용되는 상태 정보 이펙트
    /// </summary>
    public GameObject stateFX;
    public bool bIsBoss = false;

    public bool bMoveReady = false;
 

    /// <summary>
    /// Only the width and height of rcChat are written, both by SetChat.
    /// </summary>
    private string strChat = string.Empty;
    private Rect rcChat = new Rect();
    private float fChatDelay;
    /// <summary>
    /// Set by SetFocusEntity and cleared by UnFocusEntity; while it is true, Update leaves the rim
    /// alone.
    /// </summary>
    private bool mIsFocus;

    // 그림자 기반 오브젝트
    protected GameObject pShadowBlop;

    // 이름 표시 택스트
    private TextMesh textmeshName;

    //Rim
    protected float mRimIntensity = 1;
    /// <summary>
    /// The rim values that UnFocusEntity writes back; the intensity of 1 matches what EnableRim
    /// sets.
    /// </summary>
    protected float mRimPower = 6.1417f;

    public Entity()
    {
    }

    /// <summary>
    /// Entity를 초기화한다.
    /// </summary>
    public virtual void Init()
    {
    }

    /// <summary>
    /// 캐릭터(주인공, 다른 유저)를 aax화일로부터 initialize한다.
    /// </summary>
    public virtual bool EntityCharBuild(UserIn userinfo)
    {
        return false;
    }

    /// <summary>
    /// NPC또는 몬스터를 aax화일로부터 initialize한다.
    /// </summary>
    public virtual bool EntityNpcBuild(string szName, string szFileName, Vector3 vPos, Vector3 vRot, float fScale)
    {
        return false;
    }

    /// <summary>
    /// 님자가 먼저 캐릭터(주인공, 주변사람) 아바타를 initialize한다.
    /// </summary>
    public virtual bool CharInit()
    {
        return false;
    }

    /// <summary>
    /// Forwards to the overridable MoveTick once per call.
    /// </summary>
    public void FixedUpdate()
    {
        MoveTick();
    }

    /// <summary>
    /// Runs Tick first, then rewrites _RimIntesity on every material from the halo option each
    /// frame, so a value set elsewhere lasts only until the next Update; a focused entity keeps
    /// its focus rim.
    /// </summary>
    public void Update()
    {
        Tick();

        if (!mIsFocus && Managers.FamilyData.option.haloEffect)
        {
            EnableRim();
        }
        else if (!mIsFocus)
        {
            DisableRim();
        }

        // The countdown is not clamped, so it stops at a small negative value; a fresh SetChat
        // puts it back to fChatDelayMax.
        if (fChatDelay > 0)
        {
            fChatDelay -= Time.deltaTime;
        }
    }

    /// <summary>
    /// 매프레임마다 해야할 일을 정의한다
    /// </summary>
    public virtual void MoveTick()
    {
    }

    public virtual void Tick()
    {
    }

    public virtual void ActionChange(string szActionName)
    {
        // The overloads without a WrapMode fill in blend true and a 0.3 fade and end at the
        // three-argument overload, never at the WrapMode one, so a subclass must override both.
        ActionChange(szActionName, true, 0.3f);
    }

    public virtual void ActionChange(string szActionName, bool bBlend)
    {
        ActionChange(szActionName, bBlend, 0.3f);
    }

    public virtual void ActionChange(string szActionName, bool bBlend, float fFadeTime)
    {
    }

    public virtual void ActionChange(string szActionName, WrapMode wrapmode)
    {
        // The WrapMode overloads fill the same defaults and end at the four-argument overload.
        ActionChange(szActionName, true, 0.3f, wrapmode);
    }

    public virtual void ActionChange(string szActionName, bool bBlend, WrapMode wrapmode)
    {
        ActionChange(szActionName, bBlend, 0.3f, wrapmode);
    }

    public virtual void ActionChange(string szActionName, bool bBlend, float fFadeTime, WrapMode wrapmode)
    {
    }

    public virtual void StopAnimation()
    {
        
    }

    public virtual void EquipItem(byte type, short Slot, int ItemID)
    {
    }

    public virtual void UnEquipItem(short Slot)
    {
    }

    public virtual void SetDayColor()
    {

    }

    public virtual void MoveToPos(Vector3 vDest)
    {
    }

    /// <summary>
    /// 애니메이션 실행
    /// </summary>
    /// <param name="aniName"></param>
    public virtual void PlayAnimation(string aniName)
    {
        // Each shorter PlayAnimation overload fills blend true, WrapMode.Default and morph true,
        // and all of them end at the four-argument overload.
        PlayAnimation(aniName, true, WrapMode.Default, true);
    }

    /// <summary>
    /// 애니메이션 실행
    /// </summary>
    /// <param name="aniName"></param>
    public virtual void PlayAnimation(string aniName, bool bBlend)
    {
        PlayAnimation(aniName, bBlend, WrapMode.Default, true);
    }

    /// <summary>
    /// 애니메이션 실행
    /// </summary>
    /// <param name="aniName"></param>
    public virtual void PlayAnimation(string aniName, WrapMode wrapmode)
    {
        PlayAnimation(aniName, true, wrapmode, true);
    }

    /// <summary>
    /// 애니메이션 실행
    /// </summary>
    /// <param name="aniName"></param>
    public virtual void PlayAnimation(string aniName, bool bBlend, WrapMode wrapmode)
    {
        PlayAnimation(aniName, bBlend, wrapmode, true);
    }

    public virtual void PlayAnimation(string aniName, bool bBlend, WrapMode wrapmode, bool bMorph)
    {
    }

    public virtual void PlayMorph(int idx)
    {
    }


    /// <summary>
    /// Atan2 of the negated components gives a result from -π to π: a direction along -Z gives 0
    /// and a direction along +Z gives π.
    /// </summary>
    public float _Yaw2D(float fDirX, float fDirZ)
    {
        return (float)Math.Atan2(-fDirX, -fDirZ);
    }

    /// <summary>
    /// 주어진 타겟 포지션으로 캐릭이 쳐다보게 회전 
    /// </summary>
    /// <param name="vPos"></param>
    /// <param name="bImmediately"></param>
    public void RotateTo(Vector3 vPos, bool bImmediately)
    {
        Vector3 vDir = vPos - m_vPos;
        // Height is dropped so the facing depends only on the horizontal offset.
        vDir.y = 0;

        // A target almost on top of the entity has no usable direction, so the yaw is left
        // unchanged.
        if (vDir.magnitude < 0.01f)
            return;

        vDir.Normalize();
        // Constant.PI is added to the yaw of the direction before RotateToYaw normalizes it.
        RotateToYaw(_Yaw2D(vDir.x, vDir.z) + Constant.PI, bImmediately);
    }

    /// <summary>
    /// 특정 방향(각도)으로 캐릭이 쳐다보게 회전 
    /// </summary>
    /// <param name="fYaw"></param>
    /// <param name="bImmediately"></param>
    public void RotateToYaw(float fYaw, bool bImmediately)
    {
        // Whole turns are removed by repeated subtraction or addition, so a value exactly equal to
        // Constant.PI2 stays as it is.
        for (; fYaw > Constant.PI2; fYaw -= Constant.PI2) ;

        while (fYaw < 0)
            fYaw += Constant.PI2;

        m_fYawToReach = fYaw;

        if (bImmediately)
        {
            m_fYaw2D = fYaw;
        }
        else
        {
            // Only m_fYaw2D is re-expressed, by plus or minus one Constant.PI2, whichever makes
            // the gap smallest; the gradual turn itself happens elsewhere. For example, a current
            // yaw just under Constant.PI2 with a target just over 0 gets shifted down so that the
            // gap is small.
            float dwabs = Math.Abs(m_fYawToReach - m_fYaw2D);
            if (dwabs > Math.Abs(m_fYawToReach - Constant.PI2 - m_fYaw2D))
                m_fYaw2D += Constant.PI2;
            else if (dwabs > Math.Abs(m_fYawToReach + Constant.PI2 - m_fYaw2D))
                m_fYaw2D -= Constant.PI2;
        }
    }

    /// <summary>
    ///  chat을 설정한다.
    /// </summary>
    /// <param name="chat"> 채팅 문자열</param>
    public void SetChat(GUIStyle style, string strChat)
    {
        this.strChat = strChat;
        fChatDelay = fChatDelayMax;

        //  채팅을 길이에 따라 현재 중심에서 양쪽으로 퍼진다.
        //  퍼질 때, fChatWidthMax을 넘어 서지 못하며, 넘어 갈 때 단어의 중간에서 autowrapping을 실시한다.
        GUIStyle chatStyle = new GUIStyle(style);
        // The caller's style is copied so that turning off word wrap for the single-line
        // measurement leaves the original untouched.
        chatStyle.wordWrap = false;

        float fWidthMax = fChatWidthMax - (style.padding.horizontal);

        Vector2 vSize = chatStyle.CalcSize(new GUIContent(strChat));
        // A line narrower than the limit keeps its own size. A longer one is pinned to the limit,
        // and its height comes from the caller's style at that width. Example: with horizontal
        // padding 10 the limit is 240, so a 300-wide line gets width 240.
        if (vSize.x < fWidthMax)
        {
            rcChat.width = vSize.x;
            rcChat.height = vSize.y;
        }
        else
        {
            rcChat.width = fWidthMax;
            rcChat.height = style.CalcHeight(new GUIContent(strChat), rcChat.width);
        }
    }

    public void EntityPropertySetting()
    {
        // Replaces the default radius, attack offset, run speed and height with values looked up
        // by m_strModelName, so the model name must be set first.
        MonsterData.GetEntityProperty(m_strModelName, out m_fRadius, out m_fAttOffset, out m_fRunSpeed, out m_fHeight);
    }

    public void SetFocusEntity()
    {
        if (entityGO)
        {
            if (!mIsFocus)
            {
                // Renderer.materials gives per-renderer material instances, so these settings
                // change only this entity's look.
                SkinnedMeshRenderer[] renders = entityGO.GetComponentsInChildren<SkinnedMeshRenderer>();
                foreach (SkinnedMeshRenderer render in renders)
                {
                    foreach (Material mat in render.materials)
                    {
                        // The same focus values go to skinned and plain mesh renderers, so rigid
                        // attached meshes are highlighted as well.
                        mat.SetColor("_PickColor", new Color(0.04f, 0, 1));
                        mat.SetFloat("_RimIntesity", -10.35f);
                        mat.SetFloat("_RimPower", 4);
                        mat.SetFloat("_ColorIntensity", 1.34f);                        
                    }
                }

                MeshRenderer[] meshRenders = entityGO.GetComponentsInChildren<MeshRenderer>();
                foreach (MeshRenderer render in meshRenders)
                {
                    foreach (Material mat in render.materials)
                    {
                        mat.SetColor("_PickColor", new Color(0.04f, 0, 1));
                        mat.SetFloat("_RimIntesity", -10.35f);
                        mat.SetFloat("_RimPower", 4);
                        mat.SetFloat("_ColorIntensity", 1.34f);
                    }
                }

                // The flag is set only when entityGO exists; it stops the look being applied twice
                // and keeps Update from overwriting the focus rim.
                mIsFocus = true;
            }
        }
    }

    public void UnFocusEntity()
    {
        // Does nothing unless the entity is focused. It restores a white pick colour, the rim
        // fields and a colour intensity of 1.12, which differs from the focus value of 1.34.
        if (entityGO && mIsFocus)
        {
            SkinnedMeshRenderer[] renders = entityGO.GetComponentsInChildren<SkinnedMeshRenderer>();
            foreach (SkinnedMeshRenderer render in renders)
            {
                foreach (Material mat in render.materials)
                {
                    mat.SetColor("_PickColor", Color.white);
                    mat.SetFloat("_RimIntesity", mRimIntensity);
                    mat.SetFloat("_RimPower", mRimPower);
                    mat.SetFloat("_ColorIntensity", 1.12f);
                }
            }

            MeshRenderer[] meshRenders = entityGO.GetComponentsInChildren<MeshRenderer>();
            foreach (MeshRenderer render in meshRenders)
            {
                foreach (Material mat in render.materials)
                {
                    mat.SetColor("_PickColor", Color.white);
                    mat.SetFloat("_RimIntesity", mRimIntensity);
                    mat.SetFloat("_RimPower", mRimPower);
                    mat.SetFloat("_ColorIntensity", 1.12f);
                }
            }

            mIsFocus = false;
        }
    }

    /// <summary>
    /// Walks every renderer and material under entityGO and changes only _RimIntesity; Update calls
    /// it each frame while the entity is unfocused and the halo option is on.
    /// </summary>
    public void EnableRim()
    {
        if (entityGO)
        {
            SkinnedMeshRenderer[] renders = entityGO.GetComponentsInChildren<SkinnedMeshRenderer>();
            foreach (SkinnedMeshRenderer render in renders)
            {
                foreach (Material mat in render.materials)
                {
                    mat.SetFloat("_RimIntesity", 1f);
                }
            }

            MeshRenderer[] meshRenders = entityGO.GetComponentsInChildren<MeshRenderer>();
            foreach (MeshRenderer render in meshRenders)
            {
                foreach (Material mat in render.materials)
                {
                    mat.SetFloat("_RimIntesity", 1f);
                }
            }
        }
    }

    /// <summary>
    /// Mirror of EnableRim that sets _RimIntesity to 0; Update calls it each frame while the entity
    /// is unfocused and the halo option is off.
    /// </summary>
    public void DisableRim()
    {
        if (entityGO)
        {
            SkinnedMeshRenderer[] renders = entityGO.GetComponentsInChildren<SkinnedMeshRenderer>();
            foreach (SkinnedMeshRenderer render in renders)
            {
                foreach (Material mat in render.materials)
                {
                    mat.SetFloat("_RimIntesity", 0);
                }
            }

            MeshRenderer[] meshRenders = entityGO.GetComponentsInChildren<MeshRenderer>();
            foreach (MeshRenderer render in meshRenders)
            {
                foreach (Material mat in render.materials)
                {
                    mat.SetFloat("_RimIntesity", 0);
                }
            }
        }
    }

    public virtual void Dispose()
    {   
        Managers.DebugLog(m_strName + " : Dispose()");

        if (entityGO)
        {           
            // The Event_Script found under entityGO is disposed before its GameObject is
            // destroyed.
            Event_Script eventScript = entityGO.GetComponentInChildren<Event_Script>();
            if(eventScript)
            {
                eventScript.Dispose();
            }

            GameObject.Destroy(entityGO);
            // Clearing the references makes a second Dispose, and the later methods that check
            // entityGO, do nothing.
            entityGO = null;
        }

        if (pShadowBlop)
        {
            GameObject.Destroy(pShadowBlop);
            pShadowBlop = null;
        }
    }

    /// <summary>
    /// 회전 설정
    /// </summary>
    /// <param name="eulerAngle"></param>
    public void SetPos(Vector3 eulerAngle, Vector3 vPos)
    {
        if (entityGO)
        {
            entityGO.transform.position = vPos;
            entityGO.transform.eulerAngles = eulerAngle;
        }
    }

    /// <summary>
    /// 스탯 시전 이펙트를 붙여 줌
    /// </summary>
    public void SetStateFX()
    {
        if (stateFX == null)
            return;


        if (entityGO != null)
        {
            // World Euler angles are read before reparenting and written back afterwards, so the
            // effect keeps its world rotation. Its local scale becomes one and it sits 0.1 below
            // the entity's origin.
            Vector3 AlwaysEul = stateFX.transform.eulerAngles;
            stateFX.transform.parent = entityGO.transform;
            stateFX.transform.eulerAngles = AlwaysEul;
            stateFX.transform.localScale = Vector3.one;
            stateFX.transform.position = entityGO.transform.position;
            stateFX.transform.position += new Vector3(0, -0.1f, 0);
        }

    }

    /// <summary>
    /// 그림자 세팅
    /// </summary>
    public void ShadowSetting()
    {
        // Uses the GameRoom offset only while the current procedure state is GameRoom.
        ShadowSetting(Managers.Procedure.CurrentStateType == typeof(GameRoom));
    }

    public void RemoveShadow()
    {
        if(pShadowBlop)
        {
            GameObject.Destroy(pShadowBlop);
        }
    }


    /// <summary>
    /// 그림자 세팅
    /// </summary>
    public void ShadowSetting(bool bGameRoom)
    {
        //  첫 호출시
        if (pShadowBlop == null)
        {
            pShadowBlop = GameObject.Instantiate(Resources.Load("Data/Loader/blob", typeof(GameObject))) as GameObject;
            pShadowBlop.transform.parent = entityGO.transform;
            pShadowBlop.transform.localScale = Vector3.one;
        }

        //  재 호출시
        if (pShadowBlop)
        {
            if (bGameRoom)
            {
                pShadowBlop.transform.localPosition = new Vector3(0, 0, 0);
            }
            else
            {
                pShadowBlop.transform.localPosition = new Vector3(0, 0.03f, 0);
            }
        }
    }

    /// <summary>
    /// 이름표 세팅
    /// </summary>
    public void SetNameLabel(string strName)
    {
        // The label is created once. It needs a CapsuleCollider on entityGO and a UIBillboard and
        // TextMesh on the prefab.
        if(textmeshName == null)
        {
            GameObject objTextMeshName = GameObject.Instantiate(Resources.Load("Data/Loader/NameLabel", typeof(GameObject))) as GameObject;
            objTextMeshName.transform.parent = entityGO.transform;
            
            objTextMeshName.transform.localScale = new Vector3(0.05f, 0.05f, 0);

            // Collider height plus 0.4, capped at 1.7: a height of 1.0 gives 1.4, while 1.8 gives
            // 2.2, which is capped to 1.7.
            float playerHeigh = entityGO.GetComponent<CapsuleCollider>().height + 0.4f;

            objTextMeshName.transform.localPosition = new Vector3(0 , (playerHeigh > 1.7f) ? 1.7f : playerHeigh ,0.1f);
            // The billboard target is whatever Camera.main is when the label is created.
            objTextMeshName.GetComponent<UIBillboard>().target = Camera.main;
            textmeshName = objTextMeshName.GetComponent<TextMesh>();
        }

        if( textmeshName != null)
        {
            textmeshName.text = strName;

            // A hidden label is shown again each time its text is set.
            if (textmeshName.gameObject.activeSelf == false)
                textmeshName.gameObject.SetActive(true);
        }
    }
}

public class EntityDef
{
}
