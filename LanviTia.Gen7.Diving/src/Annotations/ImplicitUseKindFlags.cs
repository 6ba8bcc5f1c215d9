using System;

// ReSharper disable InconsistentNaming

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
    [Flags]
    // ReSharper disable once CheckNamespace
    public enum ImplicitUseKindFlags {
        /// <summary>
        /// Default is 1 | 2 | 4 = 7, so it includes Assign as well.
        /// </summary>
        Default = Access | Assign | InstantiatedWithFixedConstructorSignature,

        /// <summary>
        /// Each value is its own bit, so the flags combine with | without overlapping.
        /// </summary>
        Access = 1,

        Assign = 2,

        InstantiatedWithFixedConstructorSignature = 4,

        InstantiatedNoFixedConstructorSignature = 8,
    }
}
