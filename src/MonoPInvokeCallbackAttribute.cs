using System;

/// <summary> [Xamarin] Attribute required to call managed C# code from native code using IL2CPP </summary>
public sealed class MonoPInvokeCallbackAttribute : System.Attribute
{
    // Type param required for the attribute to ensure support when adding AOT compilation
    public MonoPInvokeCallbackAttribute(System.Type type) { }
}
