/*
 * Shows or hides the pet placement panel: SetPetData marks it enabled, activates it and passes the
 * pet to its item, and EndPosition reverses both.
 */
using System;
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

public class NGPetPosition : MonoBehaviour {

    public NGPetPositionItem positionItem = null;
    public bool bEnable = false;

    public void SetPetData(NGPet data)
    {
        bEnable = true;
        this.gameObject.SetActive(true);

        // positionItem may be unassigned, and the panel still opens without a pet.
        if( positionItem )
        {
            positionItem.SetPetData(data);
        }
    }

    public void EndPosition()
    {
        bEnable = false;
        this.gameObject.SetActive(false);
    }
}
