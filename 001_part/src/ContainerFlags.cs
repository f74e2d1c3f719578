using System;

/// <summary>
/// Flags set on a pooled Container by ContainerFlagsSetter. Container ORs and masks the
/// values, so every member must be a distinct power of two. The sources name no member.
/// </summary>
[Flags]
public enum ContainerFlags
{
}
