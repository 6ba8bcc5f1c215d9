using System;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;
using MahApps.Metro.Controls;
using Prism.Regions;

namespace LanviTia.Gen7.Swimming.WpfCommon.Helpers
{
    /// <summary>
    /// Region adapter for the MahApps TransitioningContentControl: the region's active view becomes
    /// the control's content, so navigating the region plays the control's transition. The first
    /// view added to an empty region is activated.
    /// </summary>
    public class TransitionContentControlRegionAdapter : RegionAdapterBase<TransitioningContentControl>
    {
        public TransitionContentControlRegionAdapter(IRegionBehaviorFactory regionBehaviorFactory)
            : base(regionBehaviorFactory)
        {
        }

        protected override void Adapt(IRegion region, TransitioningContentControl regionTarget)
        {
            if (regionTarget == null) throw new ArgumentNullException(nameof(regionTarget));

            if (regionTarget.Content != null || BindingOperations.GetBinding(regionTarget, ContentControl.ContentProperty) != null)
                throw new InvalidOperationException("The TransitioningContentControl of a region must have no content of its own.");

            region.ActiveViews.CollectionChanged += (sender, args) =>
            {
                regionTarget.Content = region.ActiveViews.FirstOrDefault();
            };

            region.Views.CollectionChanged += (sender, args) =>
            {
                if (args.Action == NotifyCollectionChangedAction.Add && !region.ActiveViews.Any())
                {
                    region.Activate(args.NewItems![0]);
                }
            };
        }

        protected override IRegion CreateRegion() => new SingleActiveRegion();
    }
}
