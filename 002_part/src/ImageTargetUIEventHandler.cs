/*
 * Holds the extended-tracking switch that ImageTargetTrackableEventHandler reads when a target is
 * found; nothing in the app turns it on.
 */
public class ImageTargetUIEventHandler
{
    public static bool ExtendedTrackingIsEnabled;
}
