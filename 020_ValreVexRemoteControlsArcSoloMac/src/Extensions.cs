using ValreVex.RemoteControls.ObjectModel;
