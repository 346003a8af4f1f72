/*
 * Wraps a LitJson root object for simple flat key lookups. Parse stores the parsed tree, or null
 * on failure. Find then returns a string or int value as text and falls back to an empty string.
 */
using LitJson;
using System;
using UnityEngine;

public class JCJson {
    private JsonData m_Data;

    public JCJson() {
    }

    public void Parse(string text) {
        this.m_Data = null;
        try {
            // On a parse exception the input and message are printed, and m_Data stays null, so
            // every later Find returns empty.
            this.m_Data = JsonMapper.ToObject(text);
        }
        catch (Exception e) {
            MonoBehaviour.print("parsing fail:-:" + text);
            MonoBehaviour.print(e.Message);
        }

    }
    public string Find(string key) {
        String temp = String.Empty;
        if (this.m_Data == null) {
            return temp;
        }
        JsonData data = null;
        try {
            // A missing key or a non-object root throws here, and this is treated as "not found".
            data = m_Data[key];
        } catch {
            return temp;
        }
        if (data == null) {
            return temp;
        }
        // Only string and int values are returned. For example, {"a":5} gives "5", while
        // {"a":true} or {"a":1.5} gives "".
        if (data.IsString) {
            temp = data.ToString();
        } else if (data.IsInt) {
            temp = ((int)data).ToString();
        }
        return temp;
    }

}
