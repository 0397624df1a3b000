/*
 * Numbers JSON node kinds from Array at 1 to FloatValue at 7; no member is 0.
 */
using System;

namespace com.adjust.sdk {
    public enum JSONBinaryTag {
        Array = 1,
        Class,
        Value,
        IntValue,
        DoubleValue,
        BoolValue,
        FloatValue
    }
}
