/*
 * Component whose Awake is empty, so it does nothing when loaded.
 */
using UnityEngine;
using System.Security.Cryptography;

namespace Pririmex
{
    public class SignChecker : MonoBehaviour
    {
        private void Awake()
        {
        }
    }
}
