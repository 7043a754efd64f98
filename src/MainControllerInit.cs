/*
 * Runs startup hooks: beforeInit always returns true, and afterInit calls every public
 * parameterless instance method declared directly on ModuleDefine, then has the client and config
 * managers write their config.
 */
using System;
using System.Reflection;
using UnityEngine;
using QWLib;

public class MainControllerInit
{
    public static bool beforeInit()
    {
        return true;
    }
    public static void afterInit()
    {
        ExecAllFunctions<ModuleDefine>();
        MonoManagerBase<ClientManager, IClientManager>.Instance.WriteConfig();

        ManagerBase<ConfigManager, IConfigManager>.Instance.WriteConfig();
    }

    private static void ExecAllFunctions<T>() where T : class
    {
        Type type = typeof(T);
        // DeclaredOnly excludes inherited methods such as ToString, and GetMethods returns them in
        // no guaranteed order, so module methods must not depend on each other's call order.
        MethodInfo[] methodInfos = type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
        // Activator.CreateInstance needs ModuleDefine to have a public parameterless constructor,
        // or it throws before any method runs.
        object ins = Activator.CreateInstance(type);

        foreach (MethodInfo method in methodInfos)
        {
            if (method.GetParameters().Length == 0)
            {
                method.Invoke(ins, null);
            }
        }
    }
}
