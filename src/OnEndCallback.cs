// 끝났을 때 부르는 콜백 (XeDelegate's OnBattleEndCallback hands one on).
public delegate void OnEndCallback();
