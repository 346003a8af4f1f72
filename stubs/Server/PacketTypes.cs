// Stand-in servers' index of the client's own packet classes by type number and name.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Server
{
	/// <summary>
	/// The type number of a packet class is its first public static field, as in
	/// JCNetworkSocket.Register. An answer is paired with a request by name (XxxReq, XxxAck), else
	/// by the next type number if an Ack class has it.
	/// </summary>
	public static class PacketTypes
	{
		static Dictionary<short, Type> m_TypeDic = new Dictionary<short, Type>();
		static Dictionary<string, Type> m_NameDic = new Dictionary<string, Type>();

		static PacketTypes()
		{
			foreach (Type pType in typeof(JPPacket).Assembly.GetTypes())
			{
				if (!pType.IsSubclassOf(typeof(JPPacket)) || pType.IsAbstract || pType.GetConstructor(Type.EmptyTypes) == null)
					continue;
				short sType = GetType(pType);
				if (sType <= 0)
					continue;
				if (!pType.IsNested)
					m_NameDic[pType.Name] = pType;
				Type pOld;
				if (!m_TypeDic.TryGetValue(sType, out pOld) || (pOld.IsNested && !pType.IsNested))
					m_TypeDic[sType] = pType;
			}
		}

		public static short GetType(Type pType)
		{
			FieldInfo[] pInfos = pType.GetFields(BindingFlags.Public | BindingFlags.Static);
			if (pInfos.Length <= 0 || pInfos[0].FieldType != typeof(short))
				return 0;
			return (short)pInfos[0].GetValue(null);
		}

		public static JPPacket Create(short sType)
		{
			Type pType;
			return m_TypeDic.TryGetValue(sType, out pType) ? (JPPacket)Activator.CreateInstance(pType) : null;
		}

		public static JPPacket Create(string strName)
		{
			Type pType;
			return m_NameDic.TryGetValue(strName, out pType) ? (JPPacket)Activator.CreateInstance(pType) : null;
		}

		/// <summary>
		/// The answer class for a request, or null when there is none (the answer is then a bare
		/// header of type + 1).
		/// </summary>
		public static Type GetAnswer(Type pReq, short sReqType)
		{
			Type pType;
			string strName = pReq.Name;
			if (strName.EndsWith("Req") && m_NameDic.TryGetValue(strName.Substring(0, strName.Length - 3) + "Ack", out pType))
				return pType;
			if (m_TypeDic.TryGetValue((short)(sReqType + 1), out pType) && pType.Name.EndsWith("Ack"))
				return pType;
			return null;
		}
	}
}
