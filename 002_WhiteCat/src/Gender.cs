/*
 * Player gender; UNKNOW is zero, so an unset field defaults to it.
 */
using UnityEngine;

public enum Gender
{
    UNKNOW,
    MALE,
    FEMALE
}
