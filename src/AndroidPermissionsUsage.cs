/*
 * Requests Android external storage read and write permissions through a single lazily created
 * instance. InitiatePermissionsUsage asks for both permissions only when the write permission is
 * missing, and treats non-Android platforms as already granted.
 */
using System;
using UnityEngine;

public class AndroidPermissionsUsage 
{
  

    private const string WRITE_STORAGE_PERMISSION = "android.permission.WRITE_EXTERNAL_STORAGE";
    private const string READ_STORAGE_PERMISSION = "android.permission.READ_EXTERNAL_STORAGE";




    private static AndroidPermissionsUsage _instance;

    private readonly string[] permissionNames = { WRITE_STORAGE_PERMISSION, READ_STORAGE_PERMISSION };



    private AndroidPermissionsUsage()
    {
    }
    public static AndroidPermissionsUsage Instance
    {
        get
        {

            // Created on first access and reused after that.
            if (_instance == null)
            {
                _instance = new AndroidPermissionsUsage();
            }
           
            return _instance;
        }
    }

    
    public void InitiatePermissionsUsage()
    {
        if (!CheckPermissions())
        {
            AskForGrantPermissions();
        }
    }
    bool CheckPermissions()
    {

        if (Application.platform != RuntimePlatform.Android)
        {
          
            return true;
        }

      
        // Only the write permission is checked, so the request goes out only when write access is
        // missing.
        return AndroidPermissionsManager.IsPermissionGranted(WRITE_STORAGE_PERMISSION);
    }



     void AskForGrantPermissions()
    {
        // Both permissions are requested in one call, and the callbacks just log the result.
        AndroidPermissionsManager.RequestPermission(permissionNames, new AndroidPermissionCallback(
           (grantedPermission) =>
           {
               Debug.Log("permissions granted");
           },
           (deniedPermission) =>
           {
                Debug.Log("permissions denied");
            }));
    }

}
