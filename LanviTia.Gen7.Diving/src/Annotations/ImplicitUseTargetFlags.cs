using System;

// ReSharper disable InconsistentNaming
// ReSharper disable HeuristicUnreachableCode

namespace LanviTia.Gen7.Diving.Annotations {
    /// <summary>
    /// Specify what is considered to be used implicitly when marking
    /// some symbol with <see cref="UsedImplicitlyAttribute"/> or <see cref="MeansImplicitUseAttribute"/>.
    /// </summary>
    /// 
    /// <remarks> This enumeration supports bitwise combinations, e.g. <c>
    /// <see langword="public"/> <see langword="enum"/> <b>SpecialKinds</b> </c>.
    /// <br/> { <br/> ... <br/> default =
    /// <see cref="Access"/> | <see cref="InstantiatedWithFixedConstructorSignature"/>, <br/> ... <br/> } </remarks>
#pragma warning disable 618
    [Flags]
#pragma warning restore 618
    // ReSharper disable once CheckNamespace
    public enum ImplicitUseTargetFlags
    {
        /// <summary>
        /// Default covers only the marked symbol, value 1. Its members count as used only with
        /// Members (2) or WithMembers (1 | 2 = 3).
        /// </summary>
        Default = Itself,

        /// <summary> Itself. </summary>
        Itself = 1,

        /// <summary>Members of entity marked with attribute are considered used.</summary>
        Members = 2,

        /// <summary> Entity marked with attribute and all its members considered used. </summary>
        WithMembers = Itself | Members,
    }
}
