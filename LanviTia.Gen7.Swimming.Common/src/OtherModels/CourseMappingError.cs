/*
 * Wraps one error description stored through ModelBase's SetProperty; CourseMapping joins these
 * descriptions into MappingErrorsString.
 */
using LanviTia.Gen7.Swimming.Common.BaseClasses;

namespace LanviTia.Gen7.Swimming.Common.OtherModels
{
    public class CourseMappingError : ModelBase
    {
        private string _errorDescription;

        public string ErrorDescription
        {
            get => _errorDescription;
            set => SetProperty(ref _errorDescription, value);
        }
    }
}
