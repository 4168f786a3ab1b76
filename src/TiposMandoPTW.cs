/// <summary>
/// Hand side and button kind of a controller label; Grip is the only kind.
/// </summary>
public enum TipoManoMando
{
    Izquierda,
    Derecha,
}

public enum TipoCanvarMandoBoton
{
    Grip,
}
