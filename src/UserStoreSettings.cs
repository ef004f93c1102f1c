/*
 * Keeps a small key/value table in a tab-separated text file, UserSettings.dat, in isolated
 * storage. Read replaces Settings with the file's contents, and Add changes only the table in
 * memory. Save writes the whole table back, so an Add has no lasting effect until Save runs.
 * GetValue is a one-shot Read followed by a lookup.
 */
using System;
using System.IO.IsolatedStorage;
using System.IO;
using System.Linq;
using System.Collections.Generic;

namespace ValdaLor.Clients
{
    public class UserStoreSettings
    {
        public Dictionary<string, string> Settings { get; set; }

        /// <summary>
        /// Возвращает выполнение метода Read и возвращает значение по ключу.
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string GetValue( string key )
        {
            UserStoreSettings set = new UserStoreSettings();
            set.Read();
            // Read always leaves Settings non-null, even on failure, so this lookup yields null
            // for a missing file or a missing key.
            if ( set.Settings.ContainsKey( key ) )
                return set.Settings[ key ];
            return null;
        }

        /// <summary>
        /// Добавление в быстрый настроечный массив. Параметр записываеться только в загружанемом массиве. Используйте метод Save для записи этого массива.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void Add( string key, string value )
        {
            if ( Settings == null ) Settings = new Dictionary<string, string>();
            if ( Settings.ContainsKey( key ) )
                Settings[ key ] = value;
            else Settings.Add( key, value );
        }

        /// <summary>
        /// Запись настроечного массива в фаил UserSettings.dat, если файл существовал - он будет перезаписан.
        /// </summary>
        public void Save()
        {
            try
            {
                // FileMode.Create truncates the file first. If Settings is null, ToList throws
                // after that point, leaving an empty file and a log entry.
                using ( IsolatedStorageFileStream isf = new IsolatedStorageFileStream( "UserSettings.dat", FileMode.Create ) )
                    using ( StreamWriter w = new StreamWriter( isf ) )
                        Settings.ToList().ForEach( val =>
                        {
                            // Read splits on tab and on line breaks, so keys and values must
                            // contain neither; for example, a value holding a newline comes back
                            // as a separate extra line.
                            w.WriteLine( val.Key + '\t' + val.Value );
                        } );
            }
            catch ( Exception ex )
            {
                Logger.FileWrite( "UserSettings.Save: " + ex.Message );
            }
        }

        /// <summary>
        /// Чтение настроечного массива из фаила UserSettings.dat
        /// </summary>
        public void Read()
        {
            // Reset first, so a failed read leaves an empty table rather than the previous
            // contents.
            Settings = new Dictionary<string, string>();
            try
            {
                using ( IsolatedStorageFileStream isf = new IsolatedStorageFileStream( "UserSettings.dat", FileMode.Open ) )
                    using ( StreamReader r = new StreamReader( isf ) )
                        while ( !r.EndOfStream )
                        {
                            string[] pair = r.ReadLine().Split( '\t' );
                            // A line without a tab (pair[1] missing) or a repeated key throws
                            // here. Reading then stops, the pairs read so far are kept, and the
                            // error is logged. Text after a second tab on a line is ignored.
                            Settings.Add( pair[ 0 ], pair[ 1 ] );
                        }
            }
            catch ( Exception ex )
            {
                Logger.FileWrite( "UserSettings.Read: " + ex.Message );
            }
        }
    }
}
