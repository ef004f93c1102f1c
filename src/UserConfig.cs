/*
 * Reads and writes single text settings stored as child elements of an XML root, one element per
 * key. Keys found in globalParameters go to a shared All-Config.xml in
 * UserContext.UserConfigFolder. All other keys go to a per-user file named from
 * UserContext.UserId, so UserId must be set before the first call; while it is still 0 the file is
 * 0-Config.xml. Get never throws: any failure is logged and the default is returned. Set creates
 * the folder, file and element as needed and rewrites the whole file on every call.
 */
using System;
using System.Xml.Linq;
using System.Linq;
using System.IO;

namespace ValdaLor.Clients
{
    public class UserConfig
    {
        /// <summary>
        /// Space-separated key list. Membership is tested with string.Contains on this whole text,
        /// not by splitting it into words.
        /// </summary>
        private static string globalParameters = "IsProxy ProxyUrl ProxyPort ProxyLogin ProxyPassword GetExplorerSettings CassaNumber OrderId TerminalMac TerminalPort";
        /// <summary>
        /// Recomputed on every access, so a later change to UserContext.UserId switches to another
        /// file.
        /// </summary>
        private static string UserConfigFile { get { return UserContext.UserConfigFolder + UserContext.UserId + "-Config.xml"; } }

        /// <summary>
        /// Returns the value of the parameter from the User configuration file
        /// </summary>
        /// <param name="key">Parameter Key</param>
        /// <param name="defaultValue">Default value</param>
        /// <returns></returns>
        public static string Get( string key, string defaultValue = null )
        {
            string val = null;
            try
            {
                if ( globalParameters.Contains( key ) )
                {
                    string allSettingsFile = UserContext.UserConfigFolder + "All-Config.xml";
                    // A missing file returns the default without logging, while a missing key
                    // below is logged first.
                    if ( !File.Exists( allSettingsFile ) ) return defaultValue;
                    XElement allSettings = XElement.Load( allSettingsFile );
                    XElement allSetting = allSettings.Elements().SingleOrDefault( e => e.Name.LocalName == key );
                    // Thrown only to reach the catch, which logs and yields defaultValue;
                    // SingleOrDefault also throws into that catch when the key appears twice.
                    if ( allSetting == null ) throw new Exception( "Invalid Key" );
                    val = allSetting.Value;
                }
                else
                {
                    if ( !File.Exists( UserConfigFile ) ) return defaultValue;
                    XElement xml = XElement.Load( UserConfigFile );
                    XElement element = xml.Elements().SingleOrDefault( e => e.Name.LocalName == key );
                    if ( element == null ) throw new Exception( "Invalid Key" );
                    val = element.Value;
                }
            }
            catch ( Exception ex )
            {
                Logger.FileWrite( "UserConfig.Get " + ex.Message );
                val = defaultValue;
            }
            return val;
        }

        /// <summary>
        /// Сохраняет параметр в конфигурационный файл
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public static void Set( string key, string value )
        {
            try
            {
                if ( !Directory.Exists( UserContext.UserConfigFolder ) )
                    Directory.CreateDirectory( UserContext.UserConfigFolder );
                XElement xml = null;
                if ( !File.Exists( UserConfigFile ) ) xml = XElement.Parse( "<UserConfig/>" );
                else xml = XElement.Load( UserConfigFile );
                if ( globalParameters.Contains( key ) )
                {
                    string allSettingsFile = UserContext.UserConfigFolder + "All-Config.xml";
                    XElement allSettings = null;
                    if ( !File.Exists( allSettingsFile ) ) allSettings = XElement.Parse( "<UserConfig/>" );
                    else allSettings = XElement.Load( allSettingsFile );
                    // Matched by full XName here but by LocalName in Get; elements written by this
                    // method carry no namespace, so both compare the plain element name.
                    XElement allSetting = allSettings.Elements().SingleOrDefault( e => e.Name == key );
                    if ( allSetting == null )
                    {
                        allSetting = new XElement( key, value );
                        allSettings.Add( allSetting );
                    }
                    // Covers an element that already existed; for a newly created element it
                    // repeats the value given to the constructor.
                    allSetting.Value = value;
                    allSettings.Save( allSettingsFile );
                }
                else
                {
                    XElement element = xml.Elements().SingleOrDefault( e => e.Name == key );
                    if ( element == null )
                    {
                        element = new XElement( key, value );
                        xml.Add( element );
                    }
                    element.Value = value;
                    xml.Save( UserConfigFile );
                }
            }
            catch ( Exception ex )
            {
                // A failure leaves both files as they were.
                Logger.FileWrite( "UserConfig.Set " + ex.Message );
            }
        }
    }
}
