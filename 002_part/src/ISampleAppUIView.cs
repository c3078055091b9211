using System;

/// <summary>
/// Object which handles UI related tasks
/// </summary>
public interface ISampleAppUIView {
    /// <summary>
    /// Function to load the UI (e.g. when a sample app enters its AR Scene, etc)
    /// </summary>
    void LoadView();

    /// <summary>
    /// Function to unload the UI (e.g. when a sample app leaves its AR Scene, etc)
    /// </summary>
    void UnLoadView();

    /// <summary>
    /// Update UI function if required (can be used to handle user interaction, etc)
    /// </summary>
    void UpdateUI(bool tf);
}
