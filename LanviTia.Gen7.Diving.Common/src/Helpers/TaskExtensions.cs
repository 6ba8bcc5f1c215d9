using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace LanviTia.Gen7.Diving.Common.Helpers
{
    /// <summary>Runs an asynchronous action over several items (for example every scoreboard).</summary>
    public static class TaskExtensions
    {
        /// <summary>Starts the action for every item and completes when all have.</summary>
        public static Task ForEachAsync<T>(this IEnumerable<T> source, Func<T, Task> action) =>
            Task.WhenAll(source.Select(action).ToList());

        /// <summary>The same for the items that match the predicate.</summary>
        public static Task ForEachAsync<T>(this IEnumerable<T> source, Func<T, bool> predicate, Func<T, Task> action) =>
            source.Where(predicate).ForEachAsync(action);

        /// <summary>Lets a task run on without waiting; a fault is observed so it does not go unhandled.</summary>
        public static void FireAndForget(this Task task)
        {
            task.ContinueWith(t => _ = t.Exception, TaskContinuationOptions.OnlyOnFaulted);
        }
    }
}
