using System;
using System.IO;
using Microsoft.Data.Sqlite;
using UnityEngine;

/// <summary>
/// A SQLite file in Application.persistentDataPath. Each call opens its own unpooled connection,
/// so the file on disk always holds the latest state.
/// </summary>
public class SqliteDatabase {
	private readonly string _connectionString;

	public SqliteDatabase( string dbName ) {
		_connectionString = new SqliteConnectionStringBuilder() {
			DataSource = Path.Combine( Application.persistentDataPath, dbName ),
			Pooling = false
		}.ToString();
	}

	/// <summary>
	/// Runs every statement of script.
	/// </summary>
	public void ExecuteScript( string script ) {
		Run( script, command => command.ExecuteNonQuery() );
	}

	/// <summary>
	/// Columns are named as SQLite names them, for example "max(Level)". Integers come back as int
	/// and NULL as null.
	/// </summary>
	public DataTable ExecuteQuery( string query ) {
		DataTable table = new DataTable();
		Run( query, command => {
			using( SqliteDataReader reader = command.ExecuteReader() ) {
				for( int i = 0; i < reader.FieldCount; i++ ) {
					table.Columns.Add( reader.GetName( i ) );
				}
				while( reader.Read() ) {
					object[] values = new object[ reader.FieldCount ];
					for( int i = 0; i < reader.FieldCount; i++ ) {
						object value = reader.IsDBNull( i ) ? null : reader.GetValue( i );
						values[ i ] = value is long ? (int)(long)value : value;
					}
					table.AddRow( values );
				}
			}
		} );
		return table;
	}

	private void Run( string sql, Action<SqliteCommand> run ) {
		try {
			using( SqliteConnection connection = new SqliteConnection( _connectionString ) ) {
				connection.Open();
				using( SqliteCommand command = connection.CreateCommand() ) {
					command.CommandText = sql;
					run( command );
				}
			}
		} catch( Microsoft.Data.Sqlite.SqliteException e ) {
			throw new global::SqliteException( e.Message );
		}
	}
}
