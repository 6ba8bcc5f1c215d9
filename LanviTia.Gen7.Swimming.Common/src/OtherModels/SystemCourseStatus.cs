/*
 * Observable model that holds the status of each course and the largest number of courses that can
 * run at once.
 */
using System.Collections.ObjectModel;
using LanviTia.Gen7.Swimming.Common.BaseClasses;

namespace LanviTia.Gen7.Swimming.Common.OtherModels
{
    public class SystemCourseStatus : ModelBase
    {
        private ObservableCollection<CourseStatus> _courseStatus;

        private int _maxSimultaneousCourses;

        public SystemCourseStatus()
        {
            // Writing the field directly gives a new instance an empty, non-null collection
            // without calling SetProperty.
            _courseStatus = new ObservableCollection<CourseStatus>();
        }

        public ObservableCollection<CourseStatus> CourseStatus
        {
            get => _courseStatus;
            set => SetProperty(ref _courseStatus, value);
        }

        public int MaxSimultaneousCourses
        {
            get => _maxSimultaneousCourses;
            set => SetProperty(ref _maxSimultaneousCourses, value);
        }
        
    }
}
