// Stands in for the EntityFrameworkCore.Exceptions.Sqlite package (EntityFramework.Exceptions.Sqlite
// namespace): UseExceptionProcessor turns a failed SaveChanges whose cause is a SQLite constraint
// error into a typed exception (unique, not-null, foreign-key, length), keeping the original as
// the inner exception. Other failures are left as they are.
using System;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Diagnostics;

namespace EntityFramework.Exceptions.Common
{
    /// <summary>
    /// Each exception type here has only the message-and-inner-exception constructor, while the
    /// library's types also have others, a parameterless one among them.
    /// </summary>
    public class UniqueConstraintException : DbUpdateException
    {
        public UniqueConstraintException(string message, Exception innerException) : base(message, innerException) { }
    }

    public class CannotInsertNullException : DbUpdateException
    {
        public CannotInsertNullException(string message, Exception innerException) : base(message, innerException) { }
    }

    public class ReferenceConstraintException : DbUpdateException
    {
        public ReferenceConstraintException(string message, Exception innerException) : base(message, innerException) { }
    }

    public class MaxLengthExceededException : DbUpdateException
    {
        public MaxLengthExceededException(string message, Exception innerException) : base(message, innerException) { }
    }
}

namespace EntityFramework.Exceptions.Sqlite
{
    using EntityFramework.Exceptions.Common;

    public static class ExceptionProcessorExtensions
    {
        public static DbContextOptionsBuilder UseExceptionProcessor(this DbContextOptionsBuilder builder) =>
            builder.AddInterceptors(new SqliteExceptionInterceptor());

        public static DbContextOptionsBuilder<TContext> UseExceptionProcessor<TContext>(this DbContextOptionsBuilder<TContext> builder)
            where TContext : DbContext =>
            builder.AddInterceptors(new SqliteExceptionInterceptor());
    }

    internal sealed class SqliteExceptionInterceptor : SaveChangesInterceptor
    {
        // SQLite extended result codes of SQLITE_CONSTRAINT (19).
        private const int ConstraintNotNull = 1299;
        private const int ConstraintUnique = 2067;
        private const int ConstraintPrimaryKey = 1555;
        private const int ConstraintForeignKey = 787;
        private const int TooBig = 18;

        public override void SaveChangesFailed(DbContextErrorEventData eventData) => Translate(eventData.Exception);

        public override System.Threading.Tasks.Task SaveChangesFailedAsync(DbContextErrorEventData eventData, System.Threading.CancellationToken cancellationToken = default)
        {
            Translate(eventData.Exception);
            return System.Threading.Tasks.Task.CompletedTask;
        }

        private static void Translate(Exception exception)
        {
            if (exception is not DbUpdateException { InnerException: SqliteException sqlite } update)
            {
                return;
            }

            Exception translated = sqlite.SqliteExtendedErrorCode switch
            {
                ConstraintUnique or ConstraintPrimaryKey => new UniqueConstraintException(update.Message, sqlite),
                ConstraintNotNull => new CannotInsertNullException(update.Message, sqlite),
                ConstraintForeignKey => new ReferenceConstraintException(update.Message, sqlite),
                _ when sqlite.SqliteErrorCode == TooBig => new MaxLengthExceededException(update.Message, sqlite),
                _ => null
            };
            if (translated != null)
            {
                throw translated;
            }
        }
    }
}
