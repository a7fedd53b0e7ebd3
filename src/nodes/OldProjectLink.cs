/*
 * Data holder for a link between two shapes, given by string ids: the source shape and port, the
 * target shape and port, and the link's own shape id. Each property only reads or writes its
 * backing field, with no checks, so every value starts as null.
 */
namespace TorvoVo.nodes
{
    public class OldProjectLink
    {
        private string _FromNodeShapeId;
        public string FromNodeShapeId
        {
            get { return _FromNodeShapeId; }
            set { _FromNodeShapeId= value; }
        }
        private string _FromNodePort;
        public string FromNodePort
        {
            get { return _FromNodePort; }
            set { _FromNodePort= value; }
        }
        private string _ToNodeShapeId;
        public string ToNodeShapeId
        {
            get { return _ToNodeShapeId; }
            set { _ToNodeShapeId= value; }
        }
        private string _ToNodePort;
        public string ToNodePort
        {
            get { return _ToNodePort; }
            set { _ToNodePort= value; }
        }

        private string _ShapeId;
        public string ShapeId
        {
            get { return _ShapeId; }
            set { _ShapeId = value; }
        }
    }
}
