/*
 * Opens the SQLite file Diving.db and reads the text column of every row in its message table
 * inside a transaction, writing each value to the console. The data source is relative, so the
 * file is resolved against the current working directory.
 */
using System;
using System.Text;
using System.IO;
using LanviTia.Gen7.Diving.Common.Entities;
using NLog;
using Microsoft.Data.Sqlite;
namespace LanviTia.Gen7.Diving.Entities
{
	public class PreviousDatabaseExporter
	{
		/// <summary>
		/// Builds a randomly named folder under the system temp path, creates it and returns its
		/// full path.
		/// </summary>
		private static string GetTemporaryDirectory()
		{
			string tempDirectory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(tempDirectory);
			return tempDirectory;
		}
		public void ExportFromOldDatabase()
		{
			var directory = GetTemporaryDirectory();
			using (var connection = new SqliteConnection(new SqliteConnectionStringBuilder() { DataSource = "Diving.db" }?.ToString() ?? ""))
			{
				connection.Open();

				using (var transaction = connection.BeginTransaction())
				{
					var command = connection.CreateCommand();
					command.Transaction = transaction;
					command.CommandText = "SELECT text FROM message";

					using (var reader = command.ExecuteReader())
					{
						while (reader.Read())
						{
							Console.WriteLine(reader.GetString(0));
						}
					}

					// The transaction only wraps the reads, so committing it changes no data.
					transaction.Commit();
				}

				connection.Close();
			}
		}

	}
}
