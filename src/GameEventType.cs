/// <summary>
/// Lists three game event kinds with explicit values zero to two.
/// </summary>
public enum GameEventType
{
	NL_能量值变更消息 = 0,
	JK_金块值变更消息 = 1,
	YB_银币值变更消息 = 2,
}
