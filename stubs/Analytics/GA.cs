// Stand-in for the analytics service's GA.API.Design.NewEvent: each event is printed, nothing is sent.
using UnityEngine;

public static class GA
{
    public static class API
    {
        public static class Design
        {
            public static void NewEvent(string eventName)
            {
                Simulation.Print("Analytics event: " + eventName);
            }

            public static void NewEvent(string eventName, float eventValue)
            {
                Simulation.Print("Analytics event: " + eventName + " = " + eventValue);
            }
        }
    }
}
