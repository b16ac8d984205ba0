// Stand-in for the Android permission plug-in, playing the device: it keeps the granted permissions, and
// a request (counted in Requests) asks the user, whose answer is UserAllows, and calls back for each name.
using System;
using System.Collections.Generic;

public class AndroidPermissionCallback
{
    public readonly Action<string> Granted;
    public readonly Action<string> Denied;

    public AndroidPermissionCallback(Action<string> granted, Action<string> denied)
    {
        Granted = granted;
        Denied = denied;
    }
}

public static class AndroidPermissionsManager
{
    public static bool UserAllows;
    public static int Requests;
    public static readonly HashSet<string> GrantedPermissions = new HashSet<string>();

    public static bool IsPermissionGranted(string permission)
    {
        return GrantedPermissions.Contains(permission);
    }

    public static void RequestPermission(string[] permissions, AndroidPermissionCallback callback)
    {
        Requests++;
        foreach (string permission in permissions)
        {
            if (UserAllows)
            {
                GrantedPermissions.Add(permission);
                callback.Granted(permission);
            }
            else
            {
                callback.Denied(permission);
            }
        }
    }
}
