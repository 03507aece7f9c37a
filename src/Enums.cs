public enum THOUGHT_TYPE
{
    none,
    enter,
    greeting,
    @continue,
    goodbye,
    special
}

public enum MENTAL_STAT
{
    Stress,
    Mood,
    Trust,
    Energy
}

public enum DEVIATION
{
    Low,
    Medium,
    High
}

public enum PATIENT_ID
{
    Anna,
    Boris
}
