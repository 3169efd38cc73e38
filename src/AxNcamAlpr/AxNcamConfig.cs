/*
 * Overlays engine parameters with values from axncam.conf, a JSON file beside the executable. On
 * first run the file is written from the passed-in values and false is returned, leaving them
 * unchanged. Otherwise the parsed values are copied in and true is returned. Any exception yields
 * false.
 */
using System;
using System.IO;
using System.IO.Compression;
using Japanese.ALPR.Server.AxNcamAlpr.Models;
using Newtonsoft.Json;

namespace Japanese.ALPR.Server.AxNcamAlpr
{
    public class AxNcamConfig
    {
        public static bool Load(ref NEngineParam defaultParam)
        {
            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "axncam.conf");
            try
            {
                if (!File.Exists(path))
                {
                    File.Create(path).Close();

                    var newNEngineParamConfig = new NEngineParamConfig();
                    newNEngineParamConfig.CopyFrom(defaultParam);

                    var js = JsonConvert.SerializeObject(newNEngineParamConfig, Formatting.Indented);

                    File.WriteAllText(path, js);
                    return false;
                }

                // Properties missing from the file stay 0, or null for the array, and still
                // overwrite the engine values.
                var nEngineParamConfig = JsonConvert.DeserializeObject<NEngineParamConfig>(File.ReadAllText(path));
                if (nEngineParamConfig == null)
                    return false;

                nEngineParamConfig.SetTo(ref defaultParam);
                return true;
            }
            catch
            {
            }
            return false;
        }

    }
}
