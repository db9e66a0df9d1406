/*
 * Serializable tutorial record with an Id, a Done value and a Count.
 */
using System;

[Serializable]
public class TutorInfo
{
    public string Id;
    public int Done;
    public int Count;

    public TutorInfo()
    {
    }
}
