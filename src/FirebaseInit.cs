/*
 * Checks Firebase's native dependencies when the component starts, and logs an error with the
 * returned status whenever they are not reported as available.
 */
using Firebase;
using UnityEngine;

public class FirebaseInit : MonoBehaviour
{
    void Start()
    {
        FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith( task =>
        {
            var dependencyStatus = task.Result;
            if (dependencyStatus == DependencyStatus.Available)
            {
            }
            else
            {
                Debug.LogError( System.String.Format(
                  "Could not resolve all Firebase dependencies: {0}", dependencyStatus ) );
            }
        } );
    }
}
