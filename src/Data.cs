/*
 * Declares an HTTP verb enum and a struct of four unsigned integers.
 */
using Boomlagoon.JSON;
using UnityEngine;


    public enum HttpVerb{
        GET,
        POST,
        PUT,
        DELETE
    }

    internal struct ABCDStruct{
        public uint A, B, C, D;
    }
