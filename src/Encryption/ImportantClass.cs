/*
 * Pairs a product id with the Activation that checks codes for it.
 */
using Wellazo.Exams.Dratetra.Encryption;

namespace Dratetra.Exam.Base
{
    public class ImportantClass
    {
        public string ProductId { get; set; }
        public Activation Activation { get; set; }
    }
}
