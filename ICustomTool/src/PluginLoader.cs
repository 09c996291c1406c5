/*
 * Finds tool plugins by scanning a Plugin folder next to the executing assembly, loading each .dll
 * in it and creating one instance of every concrete type that implements ICustomDllTool.
 * LoadAllPlugins drives the scan, resolving the folder through GetCurrentDirPath and filtering
 * types with IsValidPlugin, and it appends the tools to the shared static plugins list. It does
 * not clear that list, so a second call adds fresh instances again. Errors are traced rather than
 * thrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Remoting.Messaging;

namespace ICustomTool
{
    /// <summary>
    /// 插件加载器
    /// </summary>
    public class PluginLoader
    {
        /// <summary>
        /// 自定义工具模型
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        private static bool IsValidPlugin(Type t)
        {
            bool res = false;
            Type[] ts = t.GetInterfaces();
            foreach (var x in ts)
            {
                // Interfaces are matched by full-name string rather than type identity, so the
                // interface still counts if the plugin's copy of it was loaded separately; the
                // bare name matches an interface declared outside any namespace.
                if (x.FullName == "ICustomTool.ICustomDllTool" || x.FullName == "ICustomDllTool")
                {
                    res = true;
                    break;
                }
            }
            return res;
        }

        /// <summary>
        /// 获取当前目录
        /// </summary>
        /// <returns></returns>
        private static string GetCurrentDirPath()
        {
            // CodeBase is a file URI, so it is turned into a local path before the directory is
            // taken.
            string path = Assembly.GetExecutingAssembly().CodeBase;
            path = new Uri(path).LocalPath;
            path = Path.GetDirectoryName(path);

            return path;
        }



        public static List<ICustomDllTool> plugins = new List<ICustomDllTool>();

        /// <summary>
        /// 加载所有插件
        /// </summary>
        public static void LoadAllPlugins()
        {
            try
            {
                //如果Plugin文件夹不存在则创建一个名叫Plugin的文件夹
                if (!Directory.Exists(Path.Combine(PluginLoader.GetCurrentDirPath(), "Plugin")))
                {
                    Directory.CreateDirectory(Path.Combine(PluginLoader.GetCurrentDirPath(), "Plugin"));
                    // The first run only creates the empty folder and loads nothing.
                    return;
                }

                //遍历所有的dll文件
                string[] files = Directory.GetFiles(Path.Combine(PluginLoader.GetCurrentDirPath(), "Plugin"));
                foreach (var file in files)
                {
                    string extension = Path.GetExtension(file);
                    // This comparison is case-sensitive, so a file ending in ".DLL" is skipped.
                    if (extension != ".dll")
                    {
                        continue;
                    }

                    if (Path.GetFileName(file).ToLower() == "icustomtool.dll")
                    {
                        continue;
                    }

                    try
                    {
                        //通过Assembly.LoadFile加载dll文件
                        Assembly asm = Assembly.LoadFile(file);
                        //遍历所有的类，获取实现了ICustomDllTool接口的类
                        Type[] ts = asm.GetTypes();
                        foreach (var t in ts)
                        {
                            if (IsValidPlugin(t) && !t.IsAbstract)
                            {
                                // CreateInstance uses the parameterless constructor. A type
                                // without one throws, and the catch below then skips the rest of
                                // that file's types.
                                ICustomDllTool _iDotNetPlugin = (ICustomDllTool)asm.CreateInstance(t.FullName);
                                plugins.Add(_iDotNetPlugin);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A file that fails is traced and skipped, so the scan goes on; tools
                        // already added stay in the list.
                        System.Diagnostics.Trace.TraceError("Plugin load failed: {0}: {1}", file, ex);
                    }
                }
            }
            catch (Exception ex)
            {
                // This catch handles failures of the folder checks and the listing itself.
                System.Diagnostics.Trace.TraceError("Plugin scan failed: {0}", ex);
            }
        }
    }
}
