/*
 * Model of one firmware release for a product, with release date, notes, update type and a version
 * held either as a semantic version or as a System.Version. The property attributes fix the JSON
 * form: enums are written as names and both version types as strings, whatever serializer settings
 * are in use.
 */
using System;
using System.Collections.Generic;

using LanviTia.Gen7.Swimming.Common.BaseClasses;
using LanviTia.Gen7.Swimming.Common.SemVer;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace LanviTia.Gen7.Swimming.Common.FirmwareUpdateTypes
{
    public class FirmwareRecord : ModelBase
    {

        #region Fields

        private DateTime _dateReleased;

        private ProductTypeGen7 _product;

        private List<string> _releaseNotes;

        private SemanticVersion _semanticVersion;

        private UpdateType _updateType;

        private Version _version;

        #endregion Fields

        #region Properties

        public DateTime DateReleased { get => _dateReleased; set => SetProperty(ref _dateReleased, value); }

        [JsonConverter(typeof(StringEnumConverter))]
        public ProductTypeGen7 Product { get => _product; set => SetProperty(ref _product, value); }

        public List<string> ReleaseNotes { get => _releaseNotes; set => SetProperty(ref _releaseNotes, value); }

        /// <summary>
        /// On read, the converter also accepts an object with majorVersion, minorVersion and
        /// patchVersion.
        /// </summary>
        [JsonConverter(typeof(SemanticVersionConverter))]
        public SemanticVersion SemanticVersion { get => _semanticVersion; set => SetProperty(ref _semanticVersion, value); }

        [JsonConverter(typeof(StringEnumConverter))]
        public UpdateType UpdateType { get => _updateType; set => SetProperty(ref _updateType, value); }

        [JsonConverter(typeof(VersionConverter))]
        public Version Version { get => _version; set => SetProperty(ref _version, value); }

        /// <summary>
        /// Uses SemanticVersion first and falls back to Version. It is null when neither is set.
        /// </summary>
        public string VersionString => SemanticVersion?.ToString() ?? Version?.ToString();

        #endregion Properties
    }
}
