// The game's namespaces that the files name only in a using line; declared once, empty.
namespace UICommonEnumStruct { }
namespace NGCommunication { }
namespace ProjectCommon { }
namespace NSPacketStruct { }
namespace NSPlayFabAPI { }
namespace Shared { }
namespace Shared.Regulation { }
namespace NSIntegratedItemInventorySystems { }
namespace cc { }
namespace NGP { }
namespace NGT { }
namespace DefaultTable { }
namespace EndingTalk { }
namespace Protocol { }
namespace ProtocolEnum { }
namespace GameDefineCommon.Define { }
namespace GameDefine { }
