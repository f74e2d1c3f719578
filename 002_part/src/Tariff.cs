/*
 * Wraps a Java tariff object returned by the plugin and reads its currency, amount and service
 * number through JNI. An empty wrapper logs an error and returns a fallback instead of calling
 * Java.
 */
using UnityEngine;
using System;

public class Tariff : IDisposable
{
    private readonly AndroidJavaObject tariffJavaObject;

    public Tariff(AndroidJavaObject tariffJavaObject) {
        this.tariffJavaObject = tariffJavaObject;
    }

    public string GetCurrency() {
        if (IsEmpty) {
            Debug.LogError("AndroidJavaObject is empty.");
            return string.Empty;
        }
        return tariffJavaObject.Call<string>("getCurrency");
    }
    
    public int GetAmount() {
        if (IsEmpty) {
            Debug.LogError("AndroidJavaObject is empty.");
            // -1 marks the empty case, set apart from amounts that Java returns.
            return -1;
        }
        // getAmount returns a boxed Java number, so intValue is called on it and the temporary
        // reference is disposed right after.
        using (AndroidJavaObject number = tariffJavaObject.Call<AndroidJavaObject>("getAmount")) {
            return number.Call<int>("intValue");
        }
    }

    public string GetServiceNumber() {
        if (IsEmpty) {
            Debug.LogError("AndroidJavaObject is empty.");
            return string.Empty;
        }
        return tariffJavaObject.Call<string>("getServiceNumber");
    }
    
    public bool IsEmpty {
        get {
            // Covers both a missing wrapper and a wrapper around a Java null, which a null method
            // result can produce.
            return tariffJavaObject == null || tariffJavaObject.GetRawObject() == IntPtr.Zero;
        }
    }

    public void Dispose() {
        if (tariffJavaObject != null) {
            tariffJavaObject.Dispose();
        }
    }
}
