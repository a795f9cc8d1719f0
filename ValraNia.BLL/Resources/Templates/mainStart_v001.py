def main(args):
{inputsValue}