namespace Melsatra.Data {
    /// <summary>
    /// A batch of changes committed together.
    /// </summary>
    public interface IUnitOfWork {
    }
}
