/*
 * Declares the two-value enum Jk, with the members man and woman.
 */
using UnityEngine;

public enum Jk
{
    man, woman
}
