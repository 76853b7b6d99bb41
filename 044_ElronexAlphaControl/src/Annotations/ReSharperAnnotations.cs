/*
 * Defines attribute classes that only carry metadata for code analysis. Each stores its
 * constructor arguments in properties with private setters and has no other behavior. Where a
 * class has several constructors, the shorter ones chain to the fullest one so every property is
 * set in one place. Each AttributeUsage declaration limits where an attribute may appear, whether
 * it may repeat, and whether it is inherited.
 */
using System;
// ReSharper disable CheckNamespace
// ReSharper disable InheritdocConsiderUsage
// ReSharper disable UnusedMember.Global
// ReSharper disable MemberCanBePrivate.Global
namespace Elronex.AlphaControl.Annotations
{
  [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
  public sealed class LocalizationRequiredAttribute : Attribute
  {
    /// <summary>
    /// With no argument, this calls the bool constructor with true, so a bare
    /// [LocalizationRequired] sets Required to true.
    /// </summary>
    public LocalizationRequiredAttribute() : this(true)
    {
    }

    public LocalizationRequiredAttribute(bool required)
    {
      Required = required;
    }

    [UsedImplicitly]
    public bool Required { get; private set; }

    #region ReSharper Generated Code
    /// <summary>
    /// Equality looks only at Required. The as cast gives null for a null argument or another type,
    /// so those compare unequal.
    /// </summary>
    public override bool Equals(object obj)
    {
      LocalizationRequiredAttribute attribute = obj as LocalizationRequiredAttribute;
      return attribute != null && attribute.Required == Required;
    }

    /// <summary>
    /// The hash comes from the base Attribute implementation, while Equals above compares Required
    /// alone.
    /// </summary>
    public override int GetHashCode()
    {
      return base.GetHashCode();
    }
    #endregion
  }

  [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
  public sealed class StringFormatMethodAttribute : Attribute
  {
    /// <summary>
    /// Stores the name of the parameter that holds the format string as given, with no check that
    /// such a parameter exists.
    /// </summary>
    public StringFormatMethodAttribute(string formatParameterName)
    {
      FormatParameterName = formatParameterName;
    }

    [UsedImplicitly]
    public string FormatParameterName { get; private set; }
  }

  [AttributeUsage(AttributeTargets.Parameter, AllowMultiple = false, Inherited = true)]
  public sealed class InvokerParameterNameAttribute : Attribute
  {
    public InvokerParameterNameAttribute()
    {
    }
  }

  [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
  public sealed class NotifyPropertyChangedInvocatorAttribute : Attribute
  {
    public NotifyPropertyChangedInvocatorAttribute()
    {
    }

    /// <summary>
    /// The parameterless constructor leaves ParameterName null; this overload fills it with the
    /// given name.
    /// </summary>
    public NotifyPropertyChangedInvocatorAttribute(string parameterName)
    {
      ParameterName = parameterName;
    }

    [UsedImplicitly]
    public string ParameterName { get; private set; }
  }

  [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter | AttributeTargets.Delegate, AllowMultiple = false, Inherited = true)]
  public sealed class CanBeNullAttribute : Attribute
  {
    public CanBeNullAttribute()
    {
    }
  }

  [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter | AttributeTargets.Delegate, AllowMultiple = false, Inherited = true)]
  public sealed class NotNullAttribute : Attribute
  {
    public NotNullAttribute()
    {
    }
  }

  /// <summary>
  /// AllowMultiple is true, so one method may carry several of these, each with its own string.
  /// </summary>
  [AttributeUsage(AttributeTargets.Method, AllowMultiple = true, Inherited = true)]
  public sealed class ContractAnnotationAttribute : Attribute
  {
    /// <summary>
    /// Passes false for ForceFullStates when only the string is given.
    /// </summary>
    public ContractAnnotationAttribute([NotNull] string fdt) : this(fdt, false)
    {
    }

    public ContractAnnotationAttribute([NotNull] string fdt, bool forceFullStates)
    {
      // NotNull on the parameter is itself just an annotation; a null argument is stored without
      // any runtime check.
      FDT = fdt;
      ForceFullStates = forceFullStates;
    }

    public string FDT { get; private set; }

    public bool ForceFullStates { get; private set; }
  }

  [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Interface, AllowMultiple = false, Inherited = true)]
  public sealed class CannotApplyEqualityOperatorAttribute : Attribute
  {
    public CannotApplyEqualityOperatorAttribute()
    {
    }
  }

  [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
  [BaseTypeRequired(typeof(Attribute))]
  public sealed class BaseTypeRequiredAttribute : Attribute
  {
    // ReSharper disable once UnusedMember.Global
    public BaseTypeRequiredAttribute(Type baseType)
    {
      // Wraps the single type in a one-element array, so BaseTypes always has exactly one entry,
      // which may be null.
      BaseTypes = new[] {baseType};
    }

    public Type[] BaseTypes { get; private set; }
  }

  [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
  public sealed class UsedImplicitlyAttribute : Attribute
  {
    /// <summary>
    /// Every shorter constructor funnels into the two-argument one, and any flag not supplied
    /// becomes its Default value.
    /// </summary>
    [UsedImplicitly]
    public UsedImplicitlyAttribute() : this(ImplicitUseKindFlags.Default, ImplicitUseTargetFlags.Default)
    {
    }

    [UsedImplicitly]
    public UsedImplicitlyAttribute(ImplicitUseKindFlags useKindFlags, ImplicitUseTargetFlags targetFlags)
    {
      UseKindFlags = useKindFlags;
      TargetFlags = targetFlags;
    }

    [UsedImplicitly]
    public UsedImplicitlyAttribute(ImplicitUseKindFlags useKindFlags) : this(useKindFlags, ImplicitUseTargetFlags.Default)
    {
    }

    [UsedImplicitly]
    public UsedImplicitlyAttribute(ImplicitUseTargetFlags targetFlags) : this(ImplicitUseKindFlags.Default, targetFlags)
    {
    }

    [UsedImplicitly]
    public ImplicitUseKindFlags UseKindFlags { get; private set; }

    [UsedImplicitly]
    public ImplicitUseTargetFlags TargetFlags { get; private set; }
  }

  /// <summary>
  /// AllowMultiple is not set here, so the attribute default of false applies and a class can carry
  /// it only once.
  /// </summary>
  [AttributeUsage(AttributeTargets.Class)]
  public sealed class MeansImplicitUseAttribute : Attribute
  {
    [UsedImplicitly]
    public MeansImplicitUseAttribute() 
      : this(ImplicitUseKindFlags.Default, ImplicitUseTargetFlags.Default)
    {
    }

    [UsedImplicitly]
    public MeansImplicitUseAttribute(ImplicitUseKindFlags useKindFlags, ImplicitUseTargetFlags targetFlags)
    {
      UseKindFlags = useKindFlags;
      TargetFlags = targetFlags;
    }

    [UsedImplicitly]
    public MeansImplicitUseAttribute(ImplicitUseKindFlags useKindFlags) 
      : this(useKindFlags, ImplicitUseTargetFlags.Default)
    {
    }

    [UsedImplicitly]
    public MeansImplicitUseAttribute(ImplicitUseTargetFlags targetFlags) 
      : this(ImplicitUseKindFlags.Default, targetFlags)
    {
    }

    [UsedImplicitly]
    public ImplicitUseKindFlags UseKindFlags { get; private set; }

    [UsedImplicitly]
    public ImplicitUseTargetFlags TargetFlags { get; private set; }
  }

  /// <summary>
  /// Without an AttributeUsage of its own, this attribute takes the default of all targets.
  /// </summary>
  [MeansImplicitUse]
  public sealed class PublicAPIAttribute : Attribute
  {
    public PublicAPIAttribute()
    {
    }

    /// <summary>
    /// The comment argument is accepted but not stored anywhere, so it cannot be read back through
    /// reflection.
    /// </summary>
    public PublicAPIAttribute(string comment)
    {
    }
  }

  [AttributeUsage(AttributeTargets.Parameter, Inherited = true)]
  public sealed class InstantHandleAttribute : Attribute
  {
    public InstantHandleAttribute() 
    {
    }
  }

  [AttributeUsage(AttributeTargets.Method, Inherited = true)]
  public sealed class PureAttribute : Attribute
  {
    public PureAttribute() 
    {
    }
  }

  /// <summary>
  /// Unlike most classes here it is not sealed. Its constructor parameter is marked with this same
  /// attribute.
  /// </summary>
  [AttributeUsage(AttributeTargets.Parameter)]
  public class PathReferenceAttribute : Attribute
  {
    /// <summary>
    /// Leaves BasePath null. Only the other overload sets it.
    /// </summary>
    public PathReferenceAttribute() { }

    [UsedImplicitly]
    public PathReferenceAttribute([PathReference] string basePath)
    {
      BasePath = basePath;
    }

    [UsedImplicitly]
    public string BasePath { get; private set; }
  }

  [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter)]
  public sealed class AspMvcActionAttribute : Attribute
  {
    [UsedImplicitly]
    public string AnonymousProperty { get; private set; }

    /// <summary>
    /// Leaves AnonymousProperty null. The string overload stores its argument unchanged.
    /// </summary>
    public AspMvcActionAttribute() { }

    public AspMvcActionAttribute(string anonymousProperty)
    {
      AnonymousProperty = anonymousProperty;
    }
  }
}
