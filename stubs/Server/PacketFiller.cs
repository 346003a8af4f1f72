// Stand-in game server's answer filling: copies request fields and account values into packet fields by name.
using System;
using System.Globalization;
using System.Reflection;
using LitJson;

namespace Server
{
	/// <summary>
	/// A field is filled from the packet's own section of the account (keyed by its class name),
	/// else from an account value of the field's name, else (struct or struct array) from the
	/// account list keyed by the struct's type name, such as "DB_CHARACTER_DATA". Filling an array
	/// sets its count field (m_Data gives m_DataCount, else the Count field just before it).
	/// </summary>
	public static class PacketFiller
	{
		const BindingFlags FIELDS = BindingFlags.Public | BindingFlags.Instance;

		public static void Echo(JPPacket pReq, JPPacket pAck)
		{
			foreach (FieldInfo pFrom in pReq.GetType().GetFields(FIELDS))
			{
				if (pFrom.DeclaringType == typeof(JPPacket))
					continue;
				FieldInfo pTo = pAck.GetType().GetField(pFrom.Name, FIELDS);
				if (pTo != null && pTo.FieldType == pFrom.FieldType && (pTo.FieldType.IsValueType || pTo.FieldType == typeof(string)))
					pTo.SetValue(pAck, pFrom.GetValue(pReq));
			}
		}

		public static void Fill(object pObj, JsonData pSection, JsonData pAccount)
		{
			FieldInfo[] pFields = pObj.GetType().GetFields(FIELDS);
			for (int i = 0; i < pFields.Length; ++i)
			{
				FieldInfo pField = pFields[i];
				if (pField.DeclaringType == typeof(JPPacket))
					continue;
				Type pType = pField.FieldType;
				Type pStruct = pType.IsArray ? pType.GetElementType() : pType;
				JsonData pValue = Find(pSection, pField.Name);
				if (pValue == null)
					pValue = Find(pAccount, pField.Name);
				if (pValue == null && IsStruct(pStruct))
					pValue = Find(pAccount, pStruct.Name);
				if (pValue == null)
					continue;

				object pNew = Convert(pValue, pType, pField.GetValue(pObj));
				if (pNew == null)
					continue;
				pField.SetValue(pObj, pNew);

				if (pType.IsArray && pValue.IsArray)
				{
					FieldInfo pCount = pObj.GetType().GetField(pField.Name + "Count", FIELDS);
					if (pCount == null && i > 0 && pFields[i - 1].Name.EndsWith("Count"))
						pCount = pFields[i - 1];
					if (pCount != null && pCount.FieldType.IsPrimitive && Find(pSection, pCount.Name) == null)
						pCount.SetValue(pObj, System.Convert.ChangeType(Math.Min(pValue.Count, ((Array)pNew).Length), pCount.FieldType));
				}
			}
		}

		static JsonData Find(JsonData pData, string strKey)
		{
			if (pData == null || !pData.IsObject || !pData.ContainsKey(strKey))
				return null;
			return pData[strKey];
		}

		static bool IsStruct(Type pType)
		{
			return pType.IsValueType && !pType.IsPrimitive && !pType.IsEnum;
		}

		static object Convert(JsonData pValue, Type pType, object pOld)
		{
			if (pValue == null)
				return null;
			if (pType == typeof(string))
				return pValue.IsString ? (string)pValue : pValue.ToJson();

			if (pType.IsArray)
			{
				if (!pValue.IsArray)
					return null;
				Type pElem = pType.GetElementType();
				Array pArray = pOld as Array;
				if (pArray == null)
					pArray = Array.CreateInstance(pElem, pValue.Count);
				for (int i = 0; i < pArray.Length && i < pValue.Count; ++i)
				{
					object pItem = Convert(pValue[i], pElem, pArray.GetValue(i));
					if (pItem != null)
						pArray.SetValue(pItem, i);
				}
				return pArray;
			}

			if (pType.IsEnum || pType.IsPrimitive)
			{
				double dValue;
				if (pValue.IsBoolean)
					dValue = (bool)pValue ? 1 : 0;
				else if (pValue.IsInt)
					dValue = (int)pValue;
				else if (pValue.IsLong)
					return pType.IsEnum ? Enum.ToObject(pType, (long)pValue) : System.Convert.ChangeType((long)pValue, pType);
				else if (pValue.IsDouble)
					dValue = (double)pValue;
				else if (pValue.IsString && double.TryParse((string)pValue, NumberStyles.Float, CultureInfo.InvariantCulture, out dValue))
				{ }
				else
					return null;
				if (pType.IsEnum)
					return Enum.ToObject(pType, (long)dValue);
				if (pType == typeof(bool))
					return dValue != 0;
				return System.Convert.ChangeType(dValue, pType, CultureInfo.InvariantCulture);
			}

			if (!pValue.IsObject)
				return null;
			object pObj = pOld ?? Activator.CreateInstance(pType);
			Prime(pObj);
			Fill(pObj, pValue, null);
			return pObj;
		}

		/// <summary>
		/// A wire struct creates its fixed arrays when it is first written, so one write into a
		/// scratch buffer gives them their lengths before they are filled.
		/// </summary>
		static void Prime(object pObj)
		{
			MethodInfo pWrite = pObj.GetType().GetMethod("Write", new Type[] { typeof(byte[]), typeof(int) });
			if (pWrite == null)
				return;
			try
			{
				pWrite.Invoke(pObj, new object[] { new byte[65536], 0 });
			}
			catch
			{
			}
		}
	}
}
