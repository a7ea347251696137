/*
 * Lets the player place a pet by dragging. SetPetData drops the previous model if it was never
 * placed, resets state and starts an asynchronous model load. The load callback spawns the model
 * beside the player and sets its scale for the current scene. It then loads a looping idle clip.
 * Dragging moves the model and this widget together within fixed bounds. A drop, or OK on a
 * message box, sends the position, hands the model to the pet container and starts a short
 * countdown. When the countdown ends, Update closes the panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using NSIntegratedItemInventorySystems;
using Shared;
using Shared.Regulation;
using INT = System.Int32;
using FLOAT = System.Single;
using BOOL = System.Boolean;
using DWORD = System.UInt32;
using BYTE = System.Byte;
using WORD = System.UInt16;

public class NGPetPositionItem : UIDragDropItem {

    public GameObject petModel = null;
    /// <summary>
    /// The pet being placed; while it is null, model creation, scaling and sending are all skipped.
    /// </summary>
    private NGPet ngPet = null;

    private FLOAT fPosX = default(FLOAT);
    private FLOAT fPosY = default(FLOAT);

    /// <summary>
    /// Countdown in seconds that runs after confirmation; it starts from fLandTime, which
    /// SetPetData sets to 0.5.
    /// </summary>
    private FLOAT fDelta = default(FLOAT);
    private FLOAT fLandTime = default(FLOAT);

    /// <summary>
    /// While this is true, Update counts down and holds land pets on the ground.
    /// </summary>
    private BOOL bConfirm = default(BOOL);

    /// <summary>
    /// Fixed world y and z for the spawn point; x follows the player.
    /// </summary>
    private FLOAT INIT_POS_Y = 0.8f;
    private FLOAT INIT_POS_Z = 33f;
    private Vector3 vInitRot = new Vector3(0f, 180f, 0f);
    private Vector3 vInitScale = new Vector3(0.6f, 0.6f, 0.6f);

    private FLOAT fSavedPosY = default(FLOAT);

    public void SetPetData(NGPet data)
    {
        // The earlier pet's model: a placed one is the pet container's, one never placed goes.
        if (!EntityMgr.Instance.petContainer.dicPetObj.ContainsValue(petModel)) DestroyCharacter();
        // Clearing the reference means a model already handed to the container is never destroyed
        // by a later call.
        petModel = null;
        bConfirm = false;
        this.ngPet = data;

        fPosX = 0;
        fPosY = 0;
        fDelta = 0;
        fLandTime = 0.5f;

        // The load is asynchronous, so petModel stays null until funcPetLoadCompleted runs. This
        // widget is positioned right away.
        CreateCharacter();
        this.gameObject.transform.localPosition = GetPosition();
    }
    
    private void CreateCharacter()
    {
        if( ngPet != null )
        {
            GameTableStruct.ITEM_TABLE tbl = default(GameTableStruct.ITEM_TABLE);
            // A pet with no item table row gets no model, so a later drop sends nothing because
            // fPosX stays 0.
            if( Managers.table.m_tbl_Item.TryGetValue(ngPet.dwIndex, out tbl) )
            {
                AssetBundleManager.ObjectLoader.LoadObject(tbl.szItemModelName, new LoadCompleted(funcPetLoadCompleted));
            }
        }
    }

    private void DestroyCharacter()
    {
        if( petModel )
        {
            GameObject.Destroy(petModel);
        }
    }

    private void ConfirmCharacter()
    {
        bConfirm = true;
        // With fLandTime 0.5, the panel closes after about half a second of frame time.
        fDelta = fLandTime;

        if(petModel)
        {
            fSavedPosY = petModel.transform.position.y;
        }
    }

    void Update()
    {
        if( bConfirm )
        {
            fDelta -= RealTime.deltaTime;

            if( ngPet != null )
            {
                if( petModel )
                {
                    // Land pets are pinned to y 0 on every countdown frame and once more when it
                    // ends.
                    if( ngPet.petType == ePetType.LandPet )
                    {
                        petModel.transform.position = new Vector3(petModel.transform.position.x, 0, petModel.transform.position.z);
                    }
                }
            }

            if( fDelta <= 0)
            {
                bConfirm = false;
                if( petModel )
                {
                    if( ngPet != null && ngPet.petType == ePetType.LandPet )
                    {
                        petModel.transform.position = new Vector3(petModel.transform.position.x, 0, petModel.transform.position.z);
                    }
                }
                // Hides the whole placement panel and clears its enabled flag.
                UIManager.Inst.ngPetPosition.EndPosition();
            }
        }
    }

    private void funcPetLoadCompleted(object res, object param)
    {
        UnityEngine.Object resource = res as UnityEngine.Object;

        if( resource != null )
        {
            // Unity adds "(Clone)" to the instance name, which PetAnimationLoad strips.
            petModel = GameObject.Instantiate(resource) as GameObject;
            if( petModel )
            {
                petModel.transform.position = GetPosition();
                if( ngPet != null && ngPet.petType == ePetType.FlyPet )
                {
                    Vector3 v = petModel.transform.position;
                    // Flying pets start at height 0.4 instead of the 0.8 from GetPosition.
                    petModel.transform.position = new Vector3(v.x, 0.4f, v.z);
                }
              
                petModel.transform.localEulerAngles = vInitRot;
                petModel.transform.localScale = GetTableScale();

                PetAnimationLoad(petModel);
            }
        }
    }

    private Vector3 GetPosition()
    {
        Vector3 v = Vector3.zero;
        EntityMyself myself = EntityMgr.Instance.GetEntityMySelf();
        if( myself != null )
        {
            if( myself.entityGO )
            {
                // Example: a player at x 2 gives (2.5, 0.8, 33). With no player entity or
                // GameObject, the result is the zero vector.
                v = new Vector3(myself.entityGO.transform.position.x + 0.5f, INIT_POS_Y, INIT_POS_Z);
            }
        }

        return v;
    }

    private Vector3 GetTableScale()
    {
        Vector3 vScale = vInitScale;
        if( ngPet != null )
        {
            foreach(GameTableStruct.PET_POS_TABLE table in Managers.table.m_tbl_PetPos.Values )
            {
                // The first row that matches the pet's index and whose scene name appears in the
                // current scene name, ignoring case, sets a uniform scale. If no row matches, the
                // scale stays 0.6.
                if( (long)table.dwID == ngPet.dwIndex )
                {
                    if( AssetBundleManager.Instance.curScene.ToLower().Contains(table.szScene.ToLower()) )
                    {
                        vScale = new Vector3(table.fScale, table.fScale, table.fScale);
                        break;
                    }
                }
            }
        }
        return vScale;
    }

    private void PetAnimationLoad(GameObject go)
    {
        // Example: a clone named "Pet01_00_00(Clone)" becomes "Pet01", then loses its last
        // character to become "Pet0", and the clip name is "Pet0_IdleAll".
        string name = go.name.Replace("_00_00(Clone)", string.Empty);
        name = name.Remove(name.Length - 1);
        name = name + "_IdleAll";

        LoadAnimation(name);
    }

    private void LoadAnimation(string name)
    {
        if( petModel != null )
        {
            Animation ani = petModel.GetComponent<Animation>();

            if( ani == null )
            {
                ani = petModel.AddComponent<Animation>();
            }

            ani.wrapMode = WrapMode.Loop;
            // If the clip is not already on the component, it is loaded by name asynchronously and
            // played in funcClipLoadCompleted.
            ani.clip = ani.GetClip(name);

            if( ani.clip == null )
            {
                AssetBundleManager.ObjectLoader.LoadObject(name, new LoadCompleted(funcClipLoadCompleted));
            }
            else
            {
                bool bPlay = ani.Play();
            }
        }
    }

    private void funcClipLoadCompleted(object res, object pram)
    {
        AnimationClip clip = res as AnimationClip;

        if( clip != null )
        {
            if( petModel != null )
            {
                if( petModel.animation != null )
                {
                    // The clip is added under its own name so the Play call below can find it.
                    petModel.animation.AddClip(clip, clip.name);
                    petModel.animation.Play(clip.name);
                }
            }
        }
    }

    protected override void OnDragDropMove(Vector3 delta)
    {
        // A blocked move passes a zero delta, so the widget does not move. An allowed move shifts
        // the model by delta in local space and passes the base delta times 250.
        if( !IsMovablePlace(delta) )
        {
            base.OnDragDropMove(Vector3.zero);
        }
        else
        {
            if( petModel )
            {
                petModel.transform.localPosition += delta;
            }
            base.OnDragDropMove(delta * 250f);
        }
    }

    private bool IsMovablePlace(Vector3 delta)
    {
        if( IsMovableX(delta) && IsMovableY(delta) )
        {
            return true;
        }
        return false;
    }

    private bool IsMovableX(Vector3 delta)
    {
        // Uses the widget's world y. Above 150, only downward moves pass. Below -150, only upward
        // moves pass. In between, any move passes. Example: at y 160, a delta.y of 5 is refused.
        if( this.gameObject.transform.position.y > 150 )
        {
            if(delta.y > 0)
                return false;
            return true;
        }
        else if( this.gameObject.transform.position.y < -150 )
        {
            if(delta.y < 0)
                return false;

            return true;
        }

        return true;
    }

    private bool IsMovableY(Vector3 delta)
    {
        // Uses the widget's world x, with asymmetric limits: above 450 only leftward moves pass,
        // and below -550 only rightward moves pass.
        if( this.gameObject.transform.position.x > 450 )
        {
            if(delta.x > 0)
                return false;
            return true;
        }
        else if( this.gameObject.transform.position.x < -550 )
        {
            if(delta.x < 0)
                return false;
            return true;
        }

        return true;
    }

    private void OnDrop(GameObject go)
    {
        sendPckPetPosition();
    }

    private void funcPetMove(NGMessageBox.eMessageBoxType type)
    {
        if( type == NGMessageBox.eMessageBoxType.okey)
        {
            sendPckPetPosition();
        }
    }

    private void sendPckPetPosition()
    {
        if( ngPet != null )
        {
            if( petModel != null )
            {
                fPosX = petModel.transform.position.x;
                if (ngPet.petType == ePetType.LandPet)
                {
                    // Land pets always report height 0. Flying pets report their actual y.
                    fPosY = 0;
                }
                else
                {
                    fPosY = petModel.transform.position.y;
                }
            }

            // A zero fPosX means no model position was captured, so nothing is sent. A model at
            // exactly x 0 is handled the same way.
            if( fPosX != 0 )
            {
                if( Managers.Packet != null )
                {
                    // Coordinates are sent as ints in hundredths, truncated. For example, x 2.537
                    // is sent as 253.
                    Managers.Packet.sendItemPetPosition((byte)ngPet.wSlot, (int)(fPosX * 100), (int)(fPosY * 100));
                }
                // The model is registered with the container even when no packet manager exists.
                // After this, SetPetData no longer destroys it.
                EntityMgr.Instance.petContainer.AddPetObj(ngPet.wSlot, petModel, ngPet.petType);
                ConfirmCharacter();
            }
        }
    }
}
