/// <summary>
/// Id of a UDP packet, the first four bytes of its buffer.
/// </summary>
public enum PacketProtocol : uint
{
	PP_NONE = 0,
}
