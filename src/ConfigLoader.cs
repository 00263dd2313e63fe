/*
 * Reads config.json from the folder holding the executing assembly, matching property names
 * case-insensitively; a missing file, a null result or any exception gives a config with Enabled
 * false, and only an exception sets the error text.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace LanbeRix;

public static class ConfigLoader
{
    public static RuntimeInjectConfig LoadOrDefault(out string? path, out string? error)
    {
        error = null;
        // Falls back to the working directory when the assembly location has no directory part.
        var asmDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) ?? ".";
        path = Path.Combine(asmDir, "config.json");

        try
        {
            if (!File.Exists(path))
                return new RuntimeInjectConfig { Enabled = false };

            var json = File.ReadAllText(path);
            var cfg = JsonSerializer.Deserialize<RuntimeInjectConfig>(json, new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = true
            });

            return cfg ?? new RuntimeInjectConfig { Enabled = false };
        }
        catch (Exception ex)
        {
            error = ex.ToString();
            return new RuntimeInjectConfig { Enabled = false };
        }
    }
}
