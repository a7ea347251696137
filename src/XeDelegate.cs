/*
 * Declares callback signatures for binary parsing, battle, event, choice, scene-change, build and
 * load-completion notifications. Only ParseBinCallbackType returns a value, a bool; invoking a
 * multicast instance of it yields the last handler's result, while every other delegate here
 * returns void.
 */
using UnityEngine;

public delegate bool ParseBinCallbackType( System.IO.BinaryReader br, string id );
public delegate void ParseClassCallbackType( string classname, System.IO.BinaryReader br );

public delegate void OnBattleMenuCallback( revPck_BattleTrainingMenu pck, int dwEventID );
public delegate void OnEventResultCallback( byte byResult, int dwEventID );
public delegate void OnBattleEndCallback( OnEndCallback func, byte byResult, int dwID );
public delegate void OnReceiveServerPacketBattleCallback( revPck_BattleTrainingMenu pck, int dwID );
public delegate void OnSceneChangeCallBack();
public delegate void OnEventCallback();
public delegate void OnEventEndCallback();
public delegate void OnChoiceCallback( revPck_EventChoice pck );
public delegate void OnBuildEndCallback( PlayerInstance _instance );

public delegate void EventFunc();

public delegate void LoadCompleted( object res, object param );
