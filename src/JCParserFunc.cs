/// <summary>
/// Handler registered per packet type; receives the decoded packet.
/// </summary>
public delegate void JCParserFunc(JPPacket Packet);
