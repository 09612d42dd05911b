namespace DRADELOR {
    /// <summary>A server reply that passed ResStatusHandler: the mapped DTO.</summary>
    public class RequestObject<T> {
        public readonly T Response;

        public RequestObject(T response) {
            Response = response;
        }
    }
}
