namespace Pelratia.Client.Model.Materialize;

/// <summary>
/// Marks a class that is meant to be registered as a service. It only documents that intent:
/// Program.cs registers each service itself.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public sealed class DependencyAttribute : Attribute
{
}
