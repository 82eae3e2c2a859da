using System;

// This is a sealed Attribute class.
public sealed class MonoPInvokeCallbackAttribute : Attribute
{
    /// <summary>
    /// The delegate Type is accepted for the attribute syntax but never stored.
    /// </summary>
    public MonoPInvokeCallbackAttribute(Type type) { }
}
