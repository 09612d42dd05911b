namespace DRADELOR {
    /// <summary>A server reply that passed ResStatusHandler: the mapped DTO and the raw JSON body.</summary>
    public class RequestObject<T> {
        public readonly T Response;
        public readonly string Text;

        public RequestObject(T response, string text) {
            Response = response;
            Text = text;
        }
    }
}
