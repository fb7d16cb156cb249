namespace ProgressionData {
}
