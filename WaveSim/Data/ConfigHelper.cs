/*
 * Reads subtitle display settings from an XML file into a dictionary keyed by device keyword. Only
 * the Tablet section and only font sizes are read. read_srt_setting holds a shared lock, opens the
 * file read-only, and selects the SrtSetting/Tablet/DisplaySetting nodes. It passes them to
 * get_srt_config, which builds one SRTConfig keyed by lowercased language.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Globalization;

namespace WaveSim.Data
{
    public class ConfigHelper
    {
        /// <summary>
        /// Static lock shared by every call, so only one read of the settings file runs at a time.
        /// </summary>
        private static readonly object _syncRoot = new object();

        /// <summary>
        /// 暫時只取得字體大小
        /// </summary>
        public static bool read_srt_setting(string fileName, out Dictionary<string, SRTConfig> srcConfigList)
        {
            bool ok = false;
            // The out dictionary is always assigned. It stays empty when the file is missing or
            // loading fails.
            srcConfigList = new Dictionary<string, SRTConfig>();

            lock (_syncRoot)
            {
                if (File.Exists(fileName))
                {
                    FileStream fs = null;
                    XmlDocument doc = null;

                    try
                    {
                        fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
                        doc = new XmlDocument();
                        doc.Load(fs);
                        // With TabletKeyword "Tablet" the path is
                        // "SrtSetting/Tablet/DisplaySetting", so the root element must be
                        // SrtSetting.
                        XmlNodeList n_TabletUISettings = doc.SelectNodes(string.Format("SrtSetting/{0}/DisplaySetting",
                                                                                       Constants.TabletKeyword));
                        if (n_TabletUISettings != null && n_TabletUISettings.Count > 0)
                        {
                            SRTConfig config = null;
                            if (get_srt_config(n_TabletUISettings, out config))
                            {
                                srcConfigList.Add(Constants.TabletKeyword, config);
                            }
                        }

                        // True means the file parsed, not that settings were found. A file with no
                        // Tablet section or no valid entries still returns true with an empty
                        // dictionary.
                        ok = true;
                    }
                    catch (Exception ex)
                    {
                        // Load, XPath and parse errors are logged and swallowed, and the caller
                        // gets false. A duplicate language also ends here, because Add throws in
                        // get_srt_config.
                        LogWriter<App>.log_error(ex.Message, -1, "read_srt_setting");
                    }
                    finally
                    {
                        if (fs != null)
                        {
                            try
                            {
                                // Close errors are ignored so they cannot replace the result
                                // already decided.
                                fs.Close();
                            }
                            catch
                            {
                            }

                            fs = null;
                        }
                    }
                }
            }

            return ok;
        }

        /// <summary>
        /// Returns true only if at least one DisplaySetting node gave a language and a parsable
        /// font size.
        /// </summary>
        private static bool get_srt_config(XmlNodeList displaySettingNodeList, out SRTConfig config)
        {
            bool ok = false;
            config = new SRTConfig();

            string lang = string.Empty;
            foreach (XmlNode srtNode in displaySettingNodeList)
            {
                lang = string.Empty;
                try
                {
                    // A missing Lang attribute makes the indexer return null, and the resulting
                    // exception skips the node. Lowercasing means "EN" and "en" collide, and the
                    // second Add throws.
                    lang = srtNode.Attributes["Lang"].Value.ToLower();
                }
                catch
                {
                    continue;
                }

                double fontSize = double.NaN;
                // FontSize is parsed with the invariant number format; a node without it is skipped.
                if (!double.TryParse(srtNode.Attributes["FontSize"]?.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out fontSize))
                {
                    LogWriter<App>.log_info("Read FontSize failed", "read_srt_setting");
                    continue;
                }
                else
                {
                    // Example: Lang="zh-TW" FontSize="24.5" stores key "zh-tw" with FontSize 24.5.
                    // The element's own Lang and Color stay empty.
                    config.Add(lang, new SRTConfigElement() { FontSize = fontSize });
                }
            }
            // config is never null here, so the count alone decides the result.
            if (config != null && config.Count > 0)
            {
                ok = true;
            }
            return ok;
        }
    }
}
